/*
 * Moves a selection over menu buttons with the Horizontal, Vertical and Fire1 inputs, and puts the
 * pointer on the selected button every frame. Each Button entry pairs a GameObject with ButtonNavi
 * indices into buttonTree. Fire1 sends ButtonPress with the selected button's name to guiManager,
 * where the gui* menu scripts handle it. Only one input acts per frame: horizontal is checked
 * before vertical, and either before Fire1.
 */
using UnityEngine;


[System.Serializable]
public class Button
{
	public GameObject button;
	public ButtonNavi nav;
}
[System.Serializable]
public class ButtonNavi
{
	/// <summary>
	/// Indices into buttonTree for each direction, where -1 means no move that way. disabledJump is
	/// the index used instead when the target button is inactive in the hierarchy.
	/// </summary>
	public int up;
	public int down;
	public int left;
	public int right;
	
	public int disabledJump;
}




public class PadPointer : MonoBehaviour
{
	public GameObject guiManager;
	
	//reference
	public Transform pointer;
	
	public Button[] buttonTree;
	Button currButton;
	
	//default init
	public GameObject defaultButton;
	public GameObject backButton;
	
	// Use this for initialization
	public void Start ()
	{
		// The selection starts at the first entry, so buttonTree must hold at least one.
		currButton=buttonTree[0];
	}
	
	// Update is called once per frame
	public void Update ()
	{
		
		//comprobar si están activos los botones a los que voy a acceder
		
		//INPUT
		if(Input.GetButtonDown("Horizontal")==true)
		{
			//comprobar qué tecla ha sido pulsada
			if(Input.GetAxis("Horizontal")<0)
			{
				Debug.Log("LEFT");
				GoLeft();
			}
			else
			{
				Debug.Log("RIGHT");
				GoRight();
			}
		}
		else if(Input.GetButtonDown("Vertical")==true)
		{
			//comprobar qué tecla ha sido pulsada
			if(Input.GetAxis("Vertical")>0)
			{
				Debug.Log("UP");
				GoUp();
			}
			else
			{
				Debug.Log("DOWN");
				GoDown();
			}
		}
		else if(Input.GetButtonDown("Fire1")==true)
		{
			PressButton();
		}
		MovePointer();
	}//update
	
	public void GoDown()
	{
		// Example: nav.down is 3, buttonTree[3] is inactive and disabledJump is 5, so the
		// selection moves to entry 5 without checking whether that entry is active.
		if(currButton.nav.down!=-1)
		{
			if(buttonTree[currButton.nav.down].button.activeInHierarchy==true)
				currButton=buttonTree[currButton.nav.down];
			else
				currButton=buttonTree[currButton.nav.disabledJump];
		}
	}
	
	public void GoUp()
	{
		if(currButton.nav.up!=-1)
		{
			if(buttonTree[currButton.nav.up].button.activeInHierarchy==true)
				currButton=buttonTree[currButton.nav.up];
			else
				currButton=buttonTree[currButton.nav.disabledJump];
		}
	}
	
	public void GoLeft()
	{
		if(currButton.nav.left!=-1)
		{
			if(buttonTree[currButton.nav.left].button.activeInHierarchy==true)
				currButton=buttonTree[currButton.nav.left];
			else
				currButton=buttonTree[currButton.nav.disabledJump];
		}
	}
	
	public void GoRight()
	{
		if(currButton.nav.right!=-1)
		{
			if(buttonTree[currButton.nav.right].button.activeInHierarchy==true)
				currButton=buttonTree[currButton.nav.right];
			else
				currButton=buttonTree[currButton.nav.disabledJump];
		}
	}
	
	public void MovePointer()
	{
		pointer.position=currButton.button.transform.position+new Vector3(0,0,-0.5f);
	}
	
	public void PressButton()
	{
		guiManager.SendMessage("ButtonPress",currButton.button.name);
		Debug.Log("FIRE BUTTON");
	}
}//class
