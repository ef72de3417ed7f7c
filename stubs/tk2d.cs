// Stand-in for 2D Toolkit (tk2d): sprites, clipped sprites, text meshes and buttons.
using System;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
    public Color color = Color.white;
}

public class tk2dSpriteCollectionData
{
    public string[] spriteNames = new string[0];
    public int GetSpriteIdByName(string name) => Array.IndexOf(spriteNames, name);
}

public class tk2dSprite : tk2dBaseSprite
{
    public int spriteId;
    public tk2dSpriteCollectionData Collection = new tk2dSpriteCollectionData();
    public void SetSprite(int newSpriteId) => spriteId = newSpriteId;
}

public class tk2dClippedSprite : tk2dBaseSprite
{
    public Rect ClipRect = new Rect(0, 0, 1, 1);
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
}

public class tk2dButton : MonoBehaviour
{
    public GameObject targetObject;
    public string messageName = "";

    // A touch released on the button: the engine sends this only while the button is enabled.
    void OnMouseUpAsButton() => targetObject.SendMessage(messageName);
}
