/*
 * Stand-in for Unity's UI components (not the engine): Text, Image, Button and CanvasScaler, with
 * only the members src/ calls.
 */
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite, overrideSprite;
	}

	public class Button : Behaviour
	{
	}

	public class CanvasScaler : Behaviour
	{
		public Vector2 referenceResolution;
	}
}
