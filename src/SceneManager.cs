using UnityEngine;

using System.Collections.Generic;


public class SceneManager : MonoBehaviour
{
	static public int currScene=0;
	static public int lastScene=0;
	
	static public int fadingScene=0;
	
	
	static public string gameScene;
	
	static public int currLevel=0;
	
	static public bool isGameLevel=false;
	
	static public ScreenFader fader;
	static public Dictionary<string,Level>levelTree=new Dictionary<string,Level>();
	
	
	static public void GoBack()
	{
		ChangeScene((SCENES)lastScene);
	}
	
	/// <summary>
	/// Only starts the fade out; the scene loads later, when the fader calls SceneFaded. Clearing
	/// isGameLevel makes that load use the scene index.
	/// </summary>
	static public void ChangeScene(SCENES scene)
	{
		//asigno propiedades del cambio de escena
		isGameLevel=false;
		fadingScene=(int)scene;
		
		//me aparto del fadein
		fader.FadeOut();//activo el fadeout y espero el aviso para cargar el juego
		//asigno la escena actual y la última a la que voy a ir
		lastScene=currScene;
		// lastScene already holds the old currScene here, which is what GoBack returns to.
		currScene=(int)scene;
	}
	
	static public void SceneFaded()
	{
		//hago fadeIn de la nueva escena y decido qué cargar en función de si es del juego o no
		fader.FadeIn();
		
		if(!isGameLevel)
			Application.LoadLevel(fadingScene);
		else
			Application.LoadLevel(gameScene);
	
	}//sceneFaded
	
	static public void LoadGameLevel(string id)
	{
		isGameLevel=true;
		gameScene=id;
		fader.FadeOut();//me aparto del fadein
	}
	
	/// <summary>
	/// Returns null for an unknown id instead of throwing.
	/// </summary>
	static public Level FindLevel(string id)
	{
		Level levelResult;
		if(!levelTree.ContainsKey(id))
		{
			Debug.Log("NIVEL NO ENCONTRADO: "+id);
			levelResult=null;
		}
		else
		{
			levelResult=levelTree[id];
		}
		return levelResult;
	}
}//class
