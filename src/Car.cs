//--------------------------------------------------
// Car.cs
//--------------------------------------------------


using UnityEngine;
using System.Collections;


/// <summary>
/// Describes one selectable vehicle in a purchase menu: its numeric index, display name,
/// description, price, lock state, menu button texture and a list of Upgrade entries. Each
/// constructor fills in the fields it is given, then derives the missing name, index, description
/// or cost from a fixed table keyed by index. Most constructors finish with setTexture, so index
/// and locked must be set first. The pathToInstantiate methods map an index to the prefab path for
/// spawning that vehicle.
/// </summary>
public class Car
{
	/// <summary>
	/// Index values 0 to 9 are the individual vehicles and -2 is the "get them all" bundle; -1
	/// marks an unrecognised name.
	/// </summary>
	public int index;
	public string name;
	public string description;
	public int cost;
	/// <summary>
	/// Decides which button image setTexture loads: the plain one when locked, the "b" variant when
	/// unlocked.
	/// </summary>
	public bool locked;
	public Texture2D button;
	/// <summary>
	/// Starts as an empty list so the constructors can append to it; only the parameterless
	/// constructor replaces it with null.
	/// </summary>
	public ArrayList upgrades = new ArrayList();

	
	/// <summary>
	/// Name, description and cost all come from getNameDescCostFromIndex, so this is the only
	/// constructor here that fills in a price from the table.
	/// </summary>
	public Car(int _index, bool _locked, ArrayList _upgrades)
	{
		index = _index;
		locked = _locked;
		
		// Each element is cast to Upgrade. A non-Upgrade element throws InvalidCastException, and
		// a null list throws before anything is added.
		foreach (Upgrade up in _upgrades)
		{
			upgrades.Add(up);
		}
		
		getNameDescCostFromIndex(_index);
		setTexture();
	}
	
	
	/// <summary>
	/// Builds a placeholder with a null upgrade list and no texture, because setTexture is never
	/// called. Code that reads these fields must check for null.
	/// </summary>
	public Car()
	{
		index = 0;
		name = null;
		locked = true;
		description = null;
		upgrades = null;	
		cost = 30000;
	}
	
	
	/// <summary>
	/// The name is kept exactly as passed, so it stays a digit string such as "3" rather than a
	/// display name. The cost is never set and keeps the int default of 0.
	/// </summary>
	public Car(string _name, bool _locked, string _description)
	{
		name = _name;
		locked = _locked;
		description = _description;
		
		zeroUpgrades();
		// Must run before setTexture, because the texture path is built from index.
		getIndexFromName(_name);
		setTexture();
	}
	


	/// <summary>
	/// Like the name-based constructor above, but copies the given upgrades instead of creating
	/// fresh ones at level 0.
	/// </summary>
	public Car(string _name, bool _locked, string _description, ArrayList _upgrades)
	{
		name = _name;
		locked = _locked;
		description = _description;
		
		foreach (Upgrade up in _upgrades)
		{
			upgrades.Add(up);
		}
		getIndexFromName(_name);
		setTexture();
	}
	
	
	/// <summary>
	/// The description and upgrades come from the caller, and only the name is looked up. The cost
	/// is left at 0.
	/// </summary>
	public Car(int _index, bool _locked, string _description)
	{
		index = _index;
		locked = _locked;
		description = _description;
		
		zeroUpgrades();
		getNameFromIndex(_index);
		setTexture();
	}


	public Car(int _index, bool _locked, string _description, ArrayList _upgrades)
	{
		index = _index;
		locked = _locked;
		description = _description;
		
		foreach (Upgrade up in _upgrades)
		{
			upgrades.Add(up);
		}
		getNameFromIndex(_index);
		setTexture();
	}
	
	
	/// <summary>
	/// The caller supplies the price. getNameDescFromIndex then sets only the name and description,
	/// so the given cost is kept.
	/// </summary>
	public Car(int _index, bool _locked, int _cost, ArrayList _upgrades)
	{
		index = _index;
		locked = _locked;
		cost = _cost;
		
		foreach (Upgrade up in _upgrades)
		{
			upgrades.Add(up);
		}
		getNameDescFromIndex(_index);
		setTexture();
	}
	
	
	/// <summary>
	/// Appends five upgrades, all at level 0, in a fixed order: Engine, 4WD, Suspension, Tires,
	/// Double. Code that reads upgrades by position depends on this order.
	/// </summary>
	void zeroUpgrades()
	{
		Upgrade up;
		

		up = new Upgrade("Engine", "Increase engine power", 0);
		upgrades.Add(up);
			
		up = new Upgrade("4WD", "Manage better all the hills", 0);
		upgrades.Add(up);
			
		up = new Upgrade("Suspension", "Improve stability at bumps", 0);
		upgrades.Add(up);
			
		up = new Upgrade("Tires", "Drive easier on all the terrains", 0);
		upgrades.Add(up);
			
		up = new Upgrade("Double", "Double points after x meters", 0);
		upgrades.Add(up);

	}
	
	
	/// <summary>
	/// Converts the strings "-2" and "0" to "9" into the matching int. Anything else, including
	/// "10" or " 3", becomes -1.
	/// </summary>
	void getIndexFromName(string _name)
	{
		switch(_name)
		{
		case "-2":
			index = -2;
			break;
		case "0":
			index = 0;
			break;
		case "1":
			index = 1;
			break;
		case "2":
			index = 2;
			break;
		case "3":
			index = 3;
			break;
		case "4":
			index = 4;
			break;
		case "5":
			index = 5;
			break;
		case "6":
			index = 6;
			break;
		case "7":
			index = 7;
			break;
		case "8":
			index = 8;
			break;
		case "9":
			index = 9;
			break;
		default:
			index = -1;
			break;
		}
	}
	
	
	/// <summary>
	/// An unknown index gives the name "-1".
	/// </summary>
	void getNameFromIndex(int _index)
	{
		switch(_index)
		{
		case -2:
			name = "Get Them all";
			break;
		case 0:
			name = "The Police";
			break;
		case 9:
			name = "The Master";
			break;
		case 1:
			name = "Military Truck";
			break;
		case 8:
			name = "The 4x4";
			break;
		case 2:
			name = "School Bus";
			break;
		case 3:
			name = "Fire Truck";
			break;
		case 4:
			name = "Big Truck";
			break;
		case 7:
			name = "Sport Buggy";
			break;
		case 6:
			name = "Power Tractor";
			break;
		case 5:
			name = "Military 4x4";
			break;
		default:
			name = "-1";
			break;
		}
	}
	

	
	/// <summary>
	/// An unknown index gives the name "0" and the description "Wrong index".
	/// </summary>
	void getNameDescFromIndex(int _index)
	{
		switch(_index)
		{
		case -2:
			name = "Get them all!";
			description = "Get all the cars!";
			break;
		case 0:
			name = "The Police car";
			description = "The Police car description";
			break;
		case 9:
			name = "The Master";
			description = "The Master description";
			break;
		case 1:
			name = "Military Truck";
			description = "Military Truck description";
			break;
		case 8:
			name = "The 4x4";
			description = "The 4x4 description";
			break;
		case 2:
			name = "School Bus";
			description = "School Bus description";
			break;
		case 3:
			name = "Fire Truck";
			description = "Fire Truck description";
			break;
		case 4:
			name = "Big Truck";
			description = "Big Truck description";
			break;
		case 7:
			name = "Sport Buggy";
			description = "Sport Buggy description";
			break;
		case 6:
			name = "Power Tractor";
			description = "Power Tractor description";
			break;
		case 5:
			name = "Military 4x4";
			description = "Military 4x4 description";
			break;
		default:
			name = "0";
			description = "Wrong index";
			break;
		}
	}
	
	/// <summary>
	/// The price text inside the description uses dots as thousands separators, while cost holds
	/// the plain number. For example, index 3 gives the name "Fire Truck", the text "70.000" and
	/// cost 70000. An unknown index gives the name "-1" and cost 0.
	/// </summary>
	void getNameDescCostFromIndex(int _index)
	{
		switch(_index)
		{
		case -2:
			name = "Get them all!";
			description = "Get all the cars!  135.000";
			cost = 135000;
			break;
		case 0:
			name = "Police Car";
			description = "Police Car description";
			cost = 0;
			break;
		case 9:
			name = "The Master";
			description = "The Master description  100.000";
			cost = 100000;
			break;
		case 1:
			name = "Military Truck";
			description = "Military Truck description   30.000";
			cost = 30000;
			break;
		case 8:
			name = "The 4x4";
			description = "The 4x4 description   100.000";
			cost = 100000;
			break;
		case 2:
			name = "School Bus";
			description = "School Bus description   50.000";
			cost = 50000;
			break;
		case 3:
			name = "Fire Truck";
			description = "Fire Truck description   70.000";
			cost = 70000;
			break;
		case 4:
			name = "Big Truck";
			description = "Big Truck description   100.000";
			cost = 100000;
			break;
		case 7:
			name = "Sport Buggy";
			description = "Sport Buggy description   30.000";
			cost = 30000;
			break;
		case 6:
			name = "Power Tractor";
			description = "Power Tractor description   30.000";
			cost = 30000;
			break;
		case 5:
			name = "Military 4x4";
			description = "Military 4x4 description   30.000";
			cost = 30000;
			break;
		default:
			name = "-1";
			description = "Wrong index";
			cost = 0;
			break;
		}
	}
	
	/// <summary>
	/// For index 3 the path is "Grafica/Meniu/Meniu_Poze3/car_3", or "car_3b" when unlocked. The
	/// path is relative to a Resources folder.
	/// </summary>
	public void setTexture()
	{
		string path;
		path = "Grafica/Meniu/Meniu_Poze3/car_"+index;
		
		if(!locked)
			path += "b";
		
		// Resources.Load returns null when no asset exists at the path, which leaves button null.
		// An asset of another type makes the cast throw.
		button = (Texture2D) Resources.Load(path);
	}
	
	/// <summary>
	/// Maps a vehicle index to a prefab path under Resources. An index outside -2 and 0 to 9 falls
	/// through every case and returns string.Empty.
	/// </summary>
	public static string pathToInstantiate(int _carID)
	{
		Debug.Log("a");
		string path = string.Empty;
		switch(_carID)
		{
		// The bundle entry has no prefab, so callers get null here and must not try to instantiate
		// it.
		case -2: path = null; Debug.Log("How did you get here?"); break; //get all the cars?
		case 8: path = "Prefabs/CAR_Jeep"; break;
		case 5: path = "Prefabs/CAR_Hummer"; break;
		case 4: path = "Prefabs/CAR_BigTruck"; break;
		case 9: path = "Prefabs/CAR_OffRoadTruck"; break;
		case 0: path = "Prefabs/CAR_Police"; break;
		case 1: path = "Prefabs/CAR_Military"; break;
		case 7: path = "Prefabs/CAR_Buggy"; break;
		case 6: path = "Prefabs/CAR_Tractor"; break;
		case 2: path = "Prefabs/CAR_SchoolBus"; break;
		case 3: path = "Prefabs/CAR_FireTruck"; break;
		}
		return path;
	}
	/// <summary>
	/// Uses the same table as the static overload but reads this car's index. The two tables must
	/// be kept in step.
	/// </summary>
	public string pathToInstantiate()
	{
		Debug.Log("b");
		string path = string.Empty;
		switch(index)
		{
		case -2: path = null; Debug.Log("How did you get here?"); break; //get all the cars?
		case 8: path = "Prefabs/CAR_Jeep"; break;
		case 5: path = "Prefabs/CAR_Hummer"; break;
		case 4: path = "Prefabs/CAR_BigTruck"; break;
		case 9: path = "Prefabs/CAR_OffRoadTruck"; break;
		case 0: path = "Prefabs/CAR_Police"; break;
		case 1: path = "Prefabs/CAR_Military"; break;
		case 7: path = "Prefabs/CAR_Buggy"; break;
		case 6: path = "Prefabs/CAR_Tractor"; break;
		case 2: path = "Prefabs/CAR_SchoolBus"; break;
		case 3: path = "Prefabs/CAR_FireTruck"; break;
		}
		return path;
	}
}
