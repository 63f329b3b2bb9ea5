using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;

public class Level
{
    public int index;
    public int cost;
    public string name;
    public bool locked;

    public Level (int _index, bool _locked, int _cost)
    {
        index = _index;
        name = _index.ToString ();
        locked = _locked;
        cost = _cost;
    }
}

public class Meniu:MonoBehaviour
{
}
