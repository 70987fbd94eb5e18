using UnityEngine;

// Images used in GameLog.
[System.Serializable]
public class Images
{	public Texture2D clearImage;		// Image of Clear button.
	/// <summary>
	/// Fields are serialized by name, so renaming one loses the texture already assigned to it in
	/// the inspector.
	/// </summary>
	public Texture2D collapseImage;		// Image of Collapse button.
	public Texture2D clearOnNewSceneImage;	// Image of ClearOnNewScene toggle.
	public Texture2D showTimeImage;		// Image of ShowTime toggle.
	public Texture2D showSceneImage;	// Image of ShowScene toggle.
	public Texture2D userImage;			// Image of User toggle.
	public Texture2D showMemoryImage;	// Image of ShowMemory toggle.
	public Texture2D softwareImage;		// Image of System button.
	public Texture2D dateImage;			// Image of Date toggle.
	public Texture2D showFpsImage;		// Image of ShowFps toggle.
	public Texture2D showGraphImage;	// Image of ShowGraph toggle.
	public Texture2D graphImage;		// Image of Graph button.
	public Texture2D infoImage;			// Image of Info button.
	public Texture2D searchImage;		// Image of filter toggle.
	public Texture2D closeImage;		// Image of GameLog close button.
	public Texture2D buildFromImage;	// Image of BuildFrom toggle.
	public Texture2D systemInfoImage;	// Image of SystemInfo box.
	public Texture2D graphicsInfoImage;	// Image of Graphics box.
	public Texture2D backImage;			// Image of Log background.
	public Texture2D cameraImage;		// Image of Camera box.
	public Texture2D logImage;			// Image of Info log filter type.
	public Texture2D warningImage;		// Image of Warning log filter type.
	public Texture2D errorImage;		// Image of Error log filter type.
	public Texture2D barImage;			// Image of stack trace grip.
	public Texture2D button_activeImage;// Image of Active bottom bar button.
	public Texture2D even_logImage;		// Image of even log item.
	public Texture2D odd_logImage;		// Image of odd log item.
	public Texture2D selectedImage;		// Image of selected log item.
	/// <summary>
	/// The one non-texture field; it is a whole GUISkin, applied to the stack trace grip rather
	/// than drawn as an image.
	/// </summary>
	public GUISkin reporterScrollerSkin;// Skin for stack trace grip.
}
