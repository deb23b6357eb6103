using UnityEngine;

public class MusicControllar : MonoBehaviour
{
    public static MusicControllar Instance;
    private MusicControllar[] controllers;
    /* Use this for initialization */
    private void Awake()
    {
        controllers = FindObjectsOfType<MusicControllar>();

        for (int i = 0; i < controllers.Length; i++)
        {
            if (controllers[i] != this)
            {
                Destroy(controllers[i].gameObject);
            }
        }
        DontDestroyOnLoad(gameObject);
    }

    private void InstantiateController()
    {
        //instance가 없는 경우에 접근하면 instance를 할당
        if (Instance == null)
        {
            Instance = this;

            DontDestroyOnLoad(gameObject);
        }

        //instance가 있는 경우에 접근하고 새로운 instance가 생기면 파괴
        if (this != Instance)
        {
            Destroy(Instance.gameObject);
        }
    }

}
