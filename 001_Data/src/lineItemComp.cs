/*
 * Draws one prerequisite line between a building cell and a building it needs. DoStart sizes the
 * line to the distance, centres it, rotates it and places a level badge near one end, greying
 * everything when locked. refreshLineStatus recolours it later without moving it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Data.Beans;

public class lineItemComp : ComponentEx
{
	public Text ui_NeedLvText;
	public Transform ui_LevelBg;

	public int lBuildingId;
	public int beginBuildCId;
		
	public GameObject curLine;

	public void DoStart(GameObject go, int limitLv, Vector3 curLoacation, Vector3 limitLocation, float goHeight, bool islock,int buildingId,int beginCId,float gapNum)
	{
		AutoSetGoProperty (this, go);
		curLine = go;
		beginBuildCId = beginCId;
		lBuildingId = buildingId;
		ui_NeedLvText.text = limitLv.ToString ();

		//lineheight
		float dx = limitLocation.x - curLoacation.x;
		// The cell height is taken off the vertical gap. For cell (0,0), prerequisite (100,-300)
		// and height 148: dy -448, dx 100, length ≈ 459.
		float dy = (limitLocation.y - curLoacation.y - goHeight);
		float lineHeight = (float)Math.Sqrt (dx * dx + dy * dy);

		//lineLocation
		Vector3 lineLocation = new Vector3 ((limitLocation.x + curLoacation.x) * 0.5f, (limitLocation.y + curLoacation.y + gapNum) * 0.5f,0);
		go.GetComponent<RectTransform> ().sizeDelta = new Vector2 (go.GetComponent<RectTransform> ().rect.width, lineHeight);
		go.GetComponent<RectTransform> ().localPosition = lineLocation;


		//angle
		float angle = 0;
		float y1 = limitLocation.y - goHeight * 0.5f;
		float y2 = curLoacation.y + goHeight * 0.5f;
		// The line sprite's length runs along its local y axis, so it is turned by the direction's
		// angle from +x minus 90. A vertical pair (dx 0) keeps angle 0.
		if (limitLocation.x - curLoacation.x != 0)
		{
            Vector3 startPosition = new Vector3(limitLocation.x, y1, limitLocation.z);
            Vector3 endPosition = new Vector3(curLoacation.x, y2, curLoacation.z);
            float angle2 = ToolsEx.angle_360(new Vector2(1, 0), (startPosition - endPosition).normalized);
            angle = angle2 - 90;
		}

		//LevelBg
		Vector3 levelBgloaction = ui_LevelBg.gameObject.GetComponent<RectTransform> ().localPosition;
		// The badge sits its half height plus 4.75 from the end. dy1 stretches that offset along a
		// slanted line; a 30-high badge gives 19.75 straight, or about 22.1 when dx 100 and dy
		// -200.
		float dx1 = -ui_LevelBg.gameObject.GetComponent<RectTransform> ().sizeDelta.y * 0.5f - 4.75f;
		float dy1 = 0;
		if (dy != 0) {
			dy1 = dx1 * dx / dy;			
		}			
		float dlevelBg = (float)Math.Sqrt (dy1 * dy1 + dx1 * dx1);
		ui_LevelBg.gameObject.GetComponent<RectTransform> ().localPosition = new Vector3 (levelBgloaction.x,-lineHeight*0.5f+dlevelBg, levelBgloaction.z);
		// The badge is turned by -angle against the line's rotation so that it stays upright.
		ui_LevelBg.gameObject.GetComponent<RectTransform> ().localRotation = Quaternion.Euler (new Vector3 (0, 0, -angle));

		go.GetComponent<RectTransform> ().localRotation = Quaternion.Euler (new Vector3 (0, 0, angle));

		ToolsExEVDATO.ImageGreyToggle(go.GetComponent<Image>(), islock);
		ToolsExEVDATO.ImageGreyToggle(ui_LevelBg.gameObject.GetComponent<Image>(), islock);
		if (islock)
		{
			ui_NeedLvText.color = ColorEx.redNormal;
		}
		else
		{
			ui_NeedLvText.color = ColorEx.blueNormal;
		}
        go.SetActive(true);

	}

    /// <summary>
    /// Recolours the line and badge like DoStart: grey and red when locked, blue when not.
    /// </summary>
    public void refreshLineStatus(bool islock)
    {
        ToolsExEVDATO.ImageGreyToggle(curLine.GetComponent<Image>(), islock);
        ToolsExEVDATO.ImageGreyToggle(ui_LevelBg.gameObject.GetComponent<Image>(), islock);
        if (islock)
        {
            ui_NeedLvText.color = ColorEx.redNormal;
        }
        else
        {
            ui_NeedLvText.color = ColorEx.blueNormal;
        }
    }
}
