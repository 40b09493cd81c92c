/*
 * Shows the level returned by catLevels. LoadLevelGUI types its name and description, sets the
 * screenshot texture, and replaces the map preview at mapSpawn. Start calls it once, and each
 * later call swaps the previous map for the new one.
 */
using System;
using UnityEngine;
[Serializable]
public class MasterLevelSelector : MonoBehaviour
{
	public Typewriter txtName;
	public Renderer screenshot;
	public Transform cameraMap;
	public Vector3 cameraOffset;
	public Typewriter txtDescription;
	public Transform mapSpawn;
	private GameObject mapLevel;
	private Level currLevel;
	public CatLevels catLevels;
	
	public virtual void Start ()
	{
		this.LoadLevelGUI();
	}
	
	public virtual void Update ()
	{
	}
	
	public virtual void LoadLevelGUI ()
	{
		this.currLevel = this.catLevels.GetLevel();
		this.txtName.PrintText(this.currLevel.name);
		this.txtDescription.PrintText(this.currLevel.description);
		this.screenshot.material.mainTexture = this.currLevel.screenshot;
		// Destroy the previous map and load a new one
		if (this.mapLevel != null)
			GameObject.Destroy(this.mapLevel);
		this.mapLevel = (GameObject)GameObject.Instantiate(this.currLevel.mapPrefab, this.mapSpawn.position, this.mapSpawn.rotation);
	}
}
