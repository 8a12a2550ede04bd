using UnityEngine;

public class AutoInitScript : Singleton<AutoInitScript>
{

    
    public int indexToLoad = 0;
    public string demoType = "hori_icon";

    /// <summary>
    /// Exposes the base class's mInstance; the setter lets callers replace it.
    /// </summary>
    public static AutoInitScript I
    {

        get { return mInstance; }
        set { mInstance = value; }
    }
    // Use this for initialization
    void Awake()
    {

    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
