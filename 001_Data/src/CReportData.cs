/*
 * A Unity component whose Start and Update callbacks have empty bodies.
 */
using UnityEngine;
using Message;

public class CReportData : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
