/*
 * Letterboxes or pillarboxes the attached camera so a _sizeW by _sizeH design keeps its aspect
 * ratio. Outside the editor, it also paints the uncovered screen black before each frame.
 */
using UnityEngine;
using System;

public class CameraAspectComponents : MonoBehaviour
{
	public float _sizeH = 1136;
	public float _sizeW = 640;

	void Awake()
	{
		Camera cam = this.gameObject.GetComponent<Camera>();
		// Design aspect divided by screen aspect, both as height over width. Above 1 the screen is
		// relatively wider, so side bars are added; below 1 it is taller, so top and bottom bars
		// are added.
		float scaleheight = (_sizeH/_sizeW)/(((float)Screen.height)/Screen.width);
		if(scaleheight > 1)
		{
			float scalewidth = 1 / scaleheight;
			cam.rect = new Rect((float)Math.Round((1 - scalewidth)/2,2),0f,(float)Math.Round(scalewidth,2),1f); 
		}
		else if(scaleheight < 1)
		{
			float scalewidth = scaleheight;
			cam.rect = new Rect(0f,(float)Math.Round((1 - scalewidth)/2,2),1f,(float)Math.Round(scalewidth,2)); 
		}
		// The camera rect is set once; the component stays so OnPreCull clears the bars each frame.
	}

	void OnPreCull()
	{
		if (Application.isEditor)
			return;
		Rect wp = Camera.main.rect;
		Rect nr = new Rect(0, 0, 1, 1);
		Camera.main.rect = nr;
		GL.Clear(true, true, Color.black);
		Camera.main.rect = wp;

	}
}
