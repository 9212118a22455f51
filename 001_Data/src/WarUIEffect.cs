/*
 * Renders battle effects into a RawImage through a camera of its own. origin_Start registers with
 * the battle model, gives the RawImage a 1024x1024 temporary render texture if it has none, and
 * hides the component. ShowEffect clones the shared model camera once, places the effect under
 * that camera's first child on the UI model layer, and points the camera at the texture. The
 * string overload also destroys the effect and hides the image once the particle length has
 * passed. Reset returns the texture to the temporary pool.
 */
using UnityEngine;
using UnityEngine.UI;

public class WarUIEffect : ComponentEx
{
    public RawImage rawImage;
    public Camera camera;
    public Transform modelPos;
    public string testName;
    public GameObject testEft;

    /// <summary>
    /// Shared by all instances. Each texture created increments it, and id keeps the value at
    /// creation; for example, the third texture made gets id 3.
    /// </summary>
    public static int count = 0;
    public int id = 0;

    public override void DoStart(GameObject go, params object[] param)
    {
        this.AutoSetGoProperty<WarUIEffect>(this, go, param);

    }

    public override void  HandleStart(params object[] parma)
    {
        base.HandleStart(parma);
    }

    public override void origin_Start(params object[] parma)
    {
        base.origin_Start();
        SingletonEx<BattleCtr>.Singleton.Model.AddUIEffect(this);
        rawImage = gameObject.FindScriptInChildren<RawImage>();
        if(rawImage.texture == null)
        {
            var texture = createTexture(Vector2.one * 1024);
            rawImage.texture = texture;
        }
        rawImage.gameObject.SetActive(false);

        Hide();
    }

    public void ShowEffect(int eftId, Vector3 pos)
    {
        var eft = BattleSys.instance.eftSys.instantiateEft(eftId, pos);
        ShowEffect(eft.gameObject);
    }

    public void ShowEffect(string eftRes, Vector3 pos)
    {
        GameObject eft = BattleSys.instance.eftSys.instantiateEft(eftRes, pos);

        if (eft != null)
            eft.name = "name: " + eftRes;
        ShowEffect(eft);
        var animationTime = 0.5f;
        if (eft != null)
        {
            // The effect's particle length sets the delay. With no effect, or a length of 0 or
            // less, 0.5 seconds is used instead.
            animationTime = eft.transform.ParticleSystemLength();
        }
        if (animationTime <= 0f)
        {
            animationTime = 0.5f;
        }
        SingletonEx<BattleCtr>.Singleton.delayCall(animationTime, () =>
        {
            rawImage.gameObject.SetActive(false);
            if (eft != null)
            {
                Object.DestroyImmediate(eft);
            }
        });
    }

    public void ShowEffect(GameObject eftObj)
    {
        //create camera;
        if (camera == null)
        {
            // Cloned on first use and reused afterwards; its first child, modelPos, is where
            // effects are placed.
            camera = Object.Instantiate(SingletonEx<CommonCtr>.Singleton.view.ui_modelCamera);
            modelPos = camera.transform.GetChild(0);
            camera.gameObject.SetActive(true);
        }
        rawImage.gameObject.SetActive(true);

        camera.targetTexture = ((RenderTexture)rawImage.texture);
        if (eftObj != null)
        {
            testEft = eftObj;
            eftObj.transform.ResetTransformParent(modelPos);
            eftObj.setLayer(Const.UIMode);
        }

        camera.transform.SetParent(rawImage.transform);
        // Parented under the raw image and offset to -1000 on every axis.
        camera.transform.localPosition = Vector3.one * -1000f;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        // modelPos stays null until the first ShowEffect creates the camera, so only then are
        // effects cleared.
        if(modelPos!=null)
            modelPos.gameObject.destroyChildren();
    }


    RenderTexture createTexture(Vector2 size)
    {
        count++;
        id = count;
        RenderTexture _renderTexture = RenderTexture.GetTemporary((int)size.x, (int)size.y, 1, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);
        _renderTexture.name = gameObject.name;
        return _renderTexture;
    }

    public void Reset()
    {
        if (rawImage != null && rawImage.texture != null)
        {
            // Hands the texture back to the pool that GetTemporary in createTexture draws from,
            // then drops the RawImage reference.
            RenderTexture.ReleaseTemporary((RenderTexture)rawImage.texture);
            rawImage = null;
        }
    }
}
