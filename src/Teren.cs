 /*
  * Builds a track at scene start by instantiating a start piece, a run of prefab pieces and an end
  * piece, each placed at the Point_A child of the piece before it. Offline and on a server,
  * BuildLevel_2 picks pieces at random and, except on a server, spawns the selected car; the
  * server then stores the piece numbers in PlayerPrefs through SaveMap. A client instead rebuilds
  * the track from the static string randomgen through ReadMap, in Start or later in Update once
  * randomgen is filled, and havemap limits this to one build.
  */
 using UnityEngine;

public class Teren : MonoBehaviour {

	/// <summary>
	/// Index of the end piece, so the track array has piese+1 slots.
	/// </summary>
	public int  piese;
	public GameObject MasinaPolice;
	public GameObject MasinaJeep;
	public GameObject MasinaSLK;
	public GameObject[] Piese_teren_prefab;
	public GameObject Piesa_Start;
	public GameObject Piesa_End;
	private GameObject[] Piese_teren;
	private float[] Piese_teren_prefab_marime;
	public float Piesa_Start_marime;
	public float Piesa_END_marime;
	public static string randomgen = string.Empty;
	public Vector2 Start_Poz_Piesa;
	public Vector2 Pozitie_Curenta;
	public float PozitieZ;
	public float PozitieY;
	
	private bool havemap = false;
	
	private int pozitie_curenta;
	
	/// <summary>
	/// Unscaled piece widths, indexed like Piese_teren_prefab; only BuildLevel advances by them.
	/// </summary>
	private float[] SizeObj = new float[23];

	public int Marime;
	
	public GameObject LastA;
	public GameObject CurrentB;

	Car carUsed;
	
	// Use this for initialization
	void Start () {
		// Null if Staticinfo holds no cars, and BuildLevel_2 needs it to spawn the car.
		carUsed = Staticinfo.getCar(Meniu_all.carSelected);
		
		SizeObj[0]=40.96f; SizeObj[1]=40.97f; SizeObj[2]=40.92f; SizeObj[3]=40.97f; SizeObj[4]=40.96f; SizeObj[5]=40.96f;
		SizeObj[6]=41.19f; SizeObj[7]=40.76f; SizeObj[8]=40.81f; SizeObj[9]=40.98f; SizeObj[10]=40.94f; SizeObj[11]=41.03f;
		SizeObj[12]=40.98f; SizeObj[13]=40.97f; SizeObj[14]=40.96f; SizeObj[15]=40.96f; SizeObj[16]=40.96f; SizeObj[17]=41.06f;
		SizeObj[18]=40.91f; SizeObj[19]=41.01f; SizeObj[20]=41.09f; SizeObj[21]=40.89f; SizeObj[22]=40.86f;

		Pozitie_Curenta=new Vector2(0.0f,0.0f);
		Piese_teren =new GameObject[piese+1];
		
		
	
		// A client whose randomgen is still empty builds nothing here and waits for Update.
		if (!Network.isClient && !Network.isServer){
			BuildLevel_2();
		}
		else if(Network.isServer){
			BuildLevel_2();
			SaveMap();
		}
		else if(Network.isClient && randomgen!=string.Empty){
			print("ReadMap!+ "+randomgen);
			havemap=true;
			ReadMap(randomgen);		
		}
		
		
		
	}
	
	/// <summary>
	/// Advances along X by each piece's SizeObj width times Marime and closes with prefab 22. For
	/// example, with Marime 2 the first random piece sits at x = 40.96*2 = 81.92, whatever
	/// Start_Poz_Piesa is.
	/// </summary>
	void BuildLevel()
	{

		Piese_teren[0]=(GameObject)Instantiate(Piesa_Start);
		Piese_teren[0].transform.position=new Vector3(Start_Poz_Piesa.x,Start_Poz_Piesa.y,PozitieZ);
		Piese_teren[0].transform.localScale=new Vector3(Marime,Marime,Marime);
		Pozitie_Curenta.x+=SizeObj[0]*Marime;
		
		int a;
		for(int i=1;i<piese;i++)
		{
			a=Rand_piece();
			Piese_teren[i]=(GameObject)Instantiate(Piese_teren_prefab[a]);
			Piese_teren[i].transform.position=new Vector3(Pozitie_Curenta.x,Piese_teren[i].transform.position.y,PozitieZ);
			Piese_teren[i].transform.localScale=new Vector3(Marime,Marime,Marime);
            Pozitie_Curenta.x += SizeObj[a] * Marime;
			
		}
		
		
		
		Piese_teren[piese]=(GameObject)Instantiate(Piese_teren_prefab[22]);
		Piese_teren[piese].transform.position=new Vector3(Pozitie_Curenta.x,Piese_teren[piese].transform.position.y,PozitieZ);
		Piese_teren[piese].transform.localScale=new Vector3(Marime,Marime,Marime);
        Pozitie_Curenta.x += SizeObj[22] * Marime;
	}
	
	
	/// <summary>
	/// Range's int upper bound is exclusive, so the draw is 0..22; 1, 2 and 6 are redrawn, which
	/// leaves 20 possible results.
	/// </summary>
	int Rand_piece()
	{
		
		int piese_random=Random.Range(0,23);
		while(piese_random==1 || piese_random==2 || piese_random==6)
		{
			piese_random=Random.Range(0,23);
		}
		return piese_random;
	}


    private void Size() {

		float[] SizeObj=new float[23];
        SizeObj[0] = 40.96f; SizeObj[1] = 40.97f; SizeObj[2] = 40.92f; SizeObj[3] = 40.97f; SizeObj[4] = 40.96f; SizeObj[5] = 40.96f;
        SizeObj[6] = 41.19f; SizeObj[7] = 40.76f; SizeObj[8] = 40.81f; SizeObj[9] = 40.98f; SizeObj[10] = 40.94f; SizeObj[11] = 41.03f;
        SizeObj[12] = 40.98f; SizeObj[13] = 40.97f; SizeObj[14] = 40.96f; SizeObj[15] = 40.96f; SizeObj[16] = 40.96f; SizeObj[17] = 41.06f;
        SizeObj[18] = 40.91f; SizeObj[19] = 41.01f; SizeObj[20] = 41.09f; SizeObj[21] = 40.89f; SizeObj[22] = 40.86f;


    }

	void BuildLevel_1(){
	
		Piese_teren[0]=(GameObject)Instantiate(Piesa_Start);
		LastA = Piese_teren[0].transform.FindChild("Point_A").gameObject;
		
		Piese_teren[1]=(GameObject)Instantiate(Piese_teren_prefab[1]);
		Piese_teren[1].transform.position = new Vector3(LastA.transform.position.x, LastA.transform.position.y, LastA.transform.position.z);
		LastA = Piese_teren[1].transform.FindChild("Point_A").gameObject;
		
		Piese_teren[2]=(GameObject)Instantiate(Piese_teren_prefab[1]);
		Piese_teren[2].transform.position = new Vector3(LastA.transform.position.x, LastA.transform.position.y, LastA.transform.position.z);
		LastA = Piese_teren[2].transform.FindChild("Point_A").gameObject;
		
		int a;
		for(int i=3;i<piese;i++)
		{
			a=Rand_piece();
			Piese_teren[i]=(GameObject)Instantiate(Piese_teren_prefab[a]);
			Piese_teren[i].transform.position = new Vector3(LastA.transform.position.x, LastA.transform.position.y, LastA.transform.position.z);
			LastA = Piese_teren[i].transform.FindChild("Point_A").gameObject;
			
		}
		
		
		Piese_teren[piese]=(GameObject)Instantiate(Piesa_End);
		Piese_teren[piese].transform.position = new Vector3(LastA.transform.position.x, LastA.transform.position.y, LastA.transform.position.z);
		
		Quaternion rotalt=new Quaternion(0.0f,0.7f,0.0f,0.7f);
        Vector3 pozalt = new Vector3(-10.1f,29.1f,2.0f);
		
	}
	
	/// <summary>
	/// Each prefab needs a child named exactly Point_A, or FindChild returns null and the next
	/// access throws. The start piece keeps its prefab position, slots 1 and 2 are always prefab 1,
	/// and slots 3 to piese-1 are random.
	/// </summary>
	void BuildLevel_2(){
	
		Piese_teren[0]=(GameObject)Instantiate(Piesa_Start);
		LastA = Piese_teren[0].transform.FindChild("Point_A").gameObject;
		
		Piese_teren[1]=(GameObject)Instantiate(Piese_teren_prefab[1]);
		Piese_teren[1].transform.position = new Vector3(LastA.transform.position.x, LastA.transform.position.y, LastA.transform.position.z);
		LastA = Piese_teren[1].transform.FindChild("Point_A").gameObject;
		
		Piese_teren[2]=(GameObject)Instantiate(Piese_teren_prefab[1]);
		Piese_teren[2].transform.position = new Vector3(LastA.transform.position.x, LastA.transform.position.y, LastA.transform.position.z);
		LastA = Piese_teren[2].transform.FindChild("Point_A").gameObject;
		
		int a;
		for(int i=3;i<piese;i++)
		{
			a=Rand_piece();
			Piese_teren[i]=(GameObject)Instantiate(Piese_teren_prefab[a]);
			Piese_teren[i].transform.position = new Vector3(LastA.transform.position.x, LastA.transform.position.y, LastA.transform.position.z);
			LastA = Piese_teren[i].transform.FindChild("Point_A").gameObject;
			
		}
		
		
		Piese_teren[piese]=(GameObject)Instantiate(Piesa_End);
		Piese_teren[piese].transform.position = new Vector3(LastA.transform.position.x, LastA.transform.position.y, LastA.transform.position.z);
		
		Quaternion rotalt=new Quaternion(0.0f,0.7f,0.0f,0.7f);
        // The rotation is about 90 degrees around Y.
        Vector3 pozalt = new Vector3(0.0f,29.1f,2.0f);
		if(!Network.isServer)
			Instantiate(Resources.Load(carUsed.pathToInstantiate()), pozalt, rotalt);
		

		
	}


	
	/// <summary>
	/// Writes Lumea1, the array length, then one GetNumber result per slot, all joined by #; the
	/// start and end pieces give -1.
	/// </summary>
	void SaveMap()
	{
		
		string randNr = "Lumea1#";
		randNr+=Piese_teren.Length;
		for(int i=0;i<Piese_teren.Length;i++)
		{		
			randNr+=("#"+GetNumber(Piese_teren[i].name));
	
		}
		PlayerPrefs.SetString("RandomGen",randNr);
	}
	/// <summary>
	/// Returns the second _ field of the text before the first (, so Teren_12(Clone) gives 12;
	/// START, END, or a name lacking ( or _ gives -1.
	/// </summary>
	string GetNumber(string fullname)
	{
		if(fullname.Contains("(") && fullname.Contains("_"))
		{
			string[] n=fullname.Split('(');
			string[] s=n[0].Split('_');
			string retString=s[1];
			if(retString=="START")
				return "-1";
			if(retString=="END")
				return "-1";
			return retString;
		}
		return "-1";
		
		
	}
	/// <summary>
	/// Returns unless n[1] parses to a dim from 2 to n.Length-2. The start entry n[2] is skipped,
	/// and n[3]..n[dim] are read as 1-based prefab numbers; for example, dim 5 fills slots 1 to 3
	/// and puts the end piece in slot 4. An entry that fails to parse or is out of range leaves its
	/// slot empty but still advances, so the next piece continues from the last one placed.
	/// </summary>
	void ReadMap(string Niv)
	{
		
		string[] n=Niv.Split('#');
		int dim;
		if(n.Length<2 || !int.TryParse(n[1],out dim) || dim<2 || dim>n.Length-2)
			return;
		Piese_teren[pozitie_curenta]=(GameObject)Instantiate(Piesa_Start);
		LastA = Piese_teren[pozitie_curenta].transform.FindChild("Point_A").gameObject;
		pozitie_curenta++;
		Piese_teren=new GameObject[dim];
		for(int k=3;k<dim+1;k++)
		{
			
			int nr;
			if(int.TryParse(n[k],out nr) && nr>=1 && nr<=Piese_teren_prefab.Length)
			{
				print(dim+"_"+pozitie_curenta+"_"+n[k]);
				
				Piese_teren[pozitie_curenta]=(GameObject)Instantiate(Piese_teren_prefab[nr-1]);
			
				Piese_teren[pozitie_curenta].transform.position = new Vector3(LastA.transform.position.x, LastA.transform.position.y, LastA.transform.position.z);
				
				LastA = Piese_teren[pozitie_curenta].transform.FindChild("Point_A").gameObject;
			}
			pozitie_curenta++;
		}
		
		Piese_teren[pozitie_curenta]=(GameObject)Instantiate(Piesa_End);
		Piese_teren[pozitie_curenta].transform.position = new Vector3(LastA.transform.position.x, LastA.transform.position.y, LastA.transform.position.z);
		
		
	}
	
	// Update is called once per frame
	void Update () {
		// Checks every frame on a client until randomgen is filled, then builds once.
		if(Network.isClient)
		{
			if(!havemap && randomgen!=string.Empty)
			{
				havemap=true;
				ReadMap(randomgen);
			}
		}
	}
	
	
	
	
	
}
