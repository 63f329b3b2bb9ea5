/*
 * Holds one selectable scene's index, name, description, price, lock flag, levels and button
 * texture. The full constructor takes every value from the caller, while the index-only
 * constructor looks up cost, name and description in switch tables keyed on the index. Both copy
 * the given levels into the scene's own list and finish with setTexture, so a later change to
 * locked needs another setTexture call before the button image matches.
 */
using UnityEngine;
using System.Collections;

public class Scene
{

    public int index;
    public string name;
    public string description;
    public int cost;
    public bool locked;
    public ArrayList levels = new ArrayList();
    public Texture2D button;
    /// <summary>
    /// Chains to the full constructor with index -1, cost 0 and unlocked, so setTexture loads
    /// teren_-1b.
    /// </summary>
    public Scene() : this(-1,null, false, null,new ArrayList(),0) { }

    public Scene(int _index, string _name, bool _locked, string _description, ArrayList _levels,int _cost )
    {
        index = _index;
        name = _name;
        description = _description;
        cost = _cost;
        locked = _locked;
       // Every element must be a Level, because the foreach cast throws on any other type; a null
       // _levels throws as well.
       foreach(Level l in _levels)
       {
          levels.Add(l);
       }
        setTexture();

    }
    public Scene(int _index, bool _locked, ArrayList _levels)
    {
        index = _index;
        locked = _locked;
        foreach (Level l in _levels)
        {
            levels.Add(l);
        }
        setCost(_index);
        setNameDesc(_index);
        setTexture();
    }
    /// <summary>
    /// Indices -2 and 7 share the highest price and 0 and 1 the lowest; any index outside -2 and
    /// 0..7 costs 0.
    /// </summary>
    void setCost(int _index)
    {
		
        switch(_index){
			
		case -2:
                cost = 440000;
            break;
		case 1:
                cost = 30000;
            break;
		case 0:
                cost = 30000;
            break;
		case 2:
			cost=70000;
		break;
		case 3:
			cost=120000;
		break;
		case 4:
			cost=170000;
		break;
		case 5:
			cost=220000;
		break;
		case 6:
			cost=270000;
		break;
		case 7:
			cost=440000;
		break;
		default:
			cost=0;
		break;
		}
			
    }

    /// <summary>
    /// Unknown indices get the placeholder WrongIndex instead of failing.
    /// </summary>
    void setNameDesc(int _index)
    {
        switch (_index)
        {
            case -2:
                name = "Get them all!";
                description = "Get all scenes!";
                break;
            case 0:
                name = "Mountain";
                description = "Mountain description";
                break;
            case 1:
                name = "City";
                description = "City description  30000";
                break;
            case 2:
                name = "Snow";
                description = "Snow description   70000";
                break;
            case 3:
                name = "Desert";
                description = "Canyon description   120000";
                break;
            case 4:
                name = "Moon";
                description = "Moon description   170000";
                break;
            case 5:
                name = "Forest";
                description = "Forest description  220000";
                break;
            case 6:
                name = "Mars";
                description = "Mars description   270000";
                break;
            case 7:
                name = "Get them all!";
                description = "Get all scenes!";
                break;
            default:
                name = "WrongIndex";
                description = "WrongIndex description";
                break;
        }
    }
    public void setTexture()
    {

        // For example, index 3 loads teren_3b when unlocked and teren_3 when locked, and index -2
        // never gets the b suffix. If no resource exists at the path, button stays null.
        string url = "Grafica/Meniu/Meniu_Poze_Teren2/teren_" + index;
        if (!locked && index!=-2)
        {
            url += "b";
        }
        button = (Texture2D)Resources.Load(url);
    }
}
