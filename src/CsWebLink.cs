/*
 * Button handlers that each open one fixed web address with Application.OpenURL.
 */
using UnityEngine;

public class CsWebLink : MonoBehaviour {

 public void FacebookButton()
	{
	Application.OpenURL ("http://www.facebook.com/chopperherogame/");
	}
 
 public void  GarlarexSiteButton ()
 	{
	Application.OpenURL ("http://www.garlarexgames.com/");
 	}
}
