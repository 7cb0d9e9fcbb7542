using System;
using UnityEngine;
using System.IO;

/// <summary>
/// IMGUI wrapper around FileBrowser. It draws only while isShow is set and reports the picked
/// file's full path through OnImportHandler.
/// </summary>
public class CorgiFileBrowser : MonoBehaviour
{
    private readonly FileBrowser _fb = new FileBrowser();
    public string FileFilter
    {
        set { _fb.searchPattern = value; }
    }

    public EventHandler OnImportHandler;
    public delegate void EventHandler(string filePath);

    public bool isShow = false;

    public GUISkin[] skins;

    public Texture2D file;
    public Texture2D folder;
    public Texture2D back;
    public Texture2D drive;

    void Start()
    {
        // skins must hold at least one entry, or Start throws.
        _fb.guiSkin = skins[0]; /// set the gui skin to use
        _fb.fileTexture = file; /// set the texture to be used for files
        _fb.directoryTexture = folder; /// set the texture to be used for directories
        _fb.backTexture = back;
        _fb.driveTexture = drive;

        // The browser is sized to the screen as it was at Start.
        _fb.setGUIRect(new Rect(0, 0, Screen.width, Screen.height));
        _fb.setLayout(1);
    }


    void OnGUI()
    {
        if (!isShow)
            return;

        //draw and display output

        if (_fb.draw())
        { //true is returned when a file has been selected
            //the output file is a member if the FileInfo class, if cancel was selected the value is null
            isShow = false;

            if (OnImportHandler != null && _fb.outputFile != null)
                OnImportHandler(_fb.outputFile.FullName);
        }
    }
}
