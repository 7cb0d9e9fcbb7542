// Stand-in for the IMGUI FileBrowser component: there is no screen to draw a dialog on, so nothing is ever chosen.
using System.IO;
using UnityEngine;

public class FileBrowser
{
	public string searchPattern = "*";
	public GUISkin guiSkin;
	public Texture2D fileTexture;
	public Texture2D directoryTexture;
	public Texture2D backTexture;
	public Texture2D driveTexture;

	/// <summary>The chosen file; stays null, as no file is ever chosen here.</summary>
	public FileInfo outputFile;

	Rect guiRect;
	int layout;

	public void setGUIRect(Rect r) { guiRect = r; }

	public void setLayout(int l) { layout = l; }

	/// <summary>Draws the dialog and returns true once a choice is made; with no dialog, never.</summary>
	public bool draw() { return false; }
}
