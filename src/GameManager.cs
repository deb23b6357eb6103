/*
 * Holds shared game settings and progress in one lazily created instance reached through Instance.
 * Every field starts at false or zero.
 */
using UnityEngine;

public class GameManager
{

    private static GameManager instance = null;

    public bool isBody;
    public int Legs;
    public bool stictch;
    public int Character;
    public bool Cp;
    public bool Home;
    public int BoneCount;
    public int point;
    public int characterID;
    public int ToolCounter;
    public bool Cotton;
    public bool showAd;
    public bool isMute;

    /// <summary>
    /// The private constructor leaves Instance as the only way to get an object.
    /// </summary>
    private GameManager()
    {

    }

    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameManager();
            }
            return instance;
        }
    }
}
