/*
 * Stand-in for the 2D Toolkit plug-in (tk2d): the sprite's colour and sorting order, and the
 * button and UI item behaviours whose clicks the scene wires to public methods.
 */
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Color color = Color.white;
	public int SortingOrder;
}

public class tk2dButton : MonoBehaviour
{
}

public class tk2dUIItem : MonoBehaviour
{
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
}
