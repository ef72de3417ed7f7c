/*
 * Keeps a single object with this component alive across scene loads; any later copy destroys its
 * own game object in Awake.
 */
using UnityEngine;

public class BgSoundController : MonoBehaviour {
    private static BgSoundController instance=null;

    public static BgSoundController Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            // Returning here keeps DontDestroyOnLoad off the copy being destroyed.
            return;
        }
        else
        {
            instance = this;
           
        }
        DontDestroyOnLoad(this.gameObject);
    }
}
