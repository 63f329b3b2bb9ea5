/*
 * Builds a track from a chain of piece prefabs, placing each new piece at the "Point_A" child of
 * the previous one. Start spawns the start piece and rebuilds the level stored under the "Nivel"
 * PlayerPrefs key with ReadMap. ReadMap then spawns the end piece and a test car for CamScript.
 * Piesa appends a piece and UndoPiesa removes the last one. SaveMap writes the chain back in the
 * same '#'-separated form. Update pans the camera with touch drags.
 */
using UnityEngine;

public class EditorLoad : MonoBehaviour {
	public int piese;
	public GameObject MasinaPolice;
	public GameObject MasinaJeep;
	public GameObject MasinaSLK;
	public GameObject[]Piese_teren_prefab;
	private int[] Piese_prefab;
	
	public GameObject Piesa_Start;
	
	public GameObject Piesa_End;
	
	private GameObject[]Piese_teren;
	private float[] SizeObj = new float[23]; 
	private float[] Piese_teren_prefab_marime; 
	public float Piesa_Start_marime; 
	public float Piesa_END_marime;
	
	public Vector2 Start_Poz_Piesa;
	
	public Vector2 Pozitie_Curenta;
	public float PozitieZ;
	
	public float PozitieY ;
	
	public int Marime;

	/// <summary>
	/// Attachment point for the next piece; every placement and undo updates it.
	/// </summary>
	public GameObject LastA;
	public GameObject CurrentB;
	
	private int pozitie_curenta;
	private float screenW;
	private float screenH;
	
	private string Nivel = string.Empty;
	
	private float H_move;
	private float W_movex;
	private float W_movey;

	private Vector3 StartCam;
	
	public GameObject TestCar;
	
	void Start () 
	{
		H_move = W_movex = W_movey = 0;
		
		// Screen sixteenths; the left four make up the strip Update checks first.
		screenW = Screen.width/16f;
		screenH = Screen.height/16f;
		

		StartCam = transform.position;
		// Sized piese+1 here, but ReadMap replaces both arrays' piece list with one of the saved
		// count.
		Piese_teren = new GameObject[piese+1];
		Piese_prefab = new int[piese+1];
		
		Piese_teren[pozitie_curenta] = ((GameObject)Instantiate(Piesa_Start));
	
		LastA = Piese_teren[pozitie_curenta].transform.FindChild("Point_A").gameObject;

		// -1 marks entries with no piece prefab (start and end).
		Piese_prefab[0] = -1;
		pozitie_curenta++;
		ReadMap (PlayerPrefs.GetString("Nivel"));
	}
	
	void OnGUI()
	{

	}
	
	void Piesa(int piesa)
	{
		print ("i:"+piesa);
		Piese_teren[pozitie_curenta] = ((GameObject)Instantiate(Piese_teren_prefab[piesa]));
		
		Piese_teren[pozitie_curenta].transform.position = new Vector3(LastA.transform.position.x,LastA.transform.position.y ,LastA.transform.position.z);
		LastA = Piese_teren[pozitie_curenta].transform.FindChild("Point_A").gameObject;
		Piese_prefab[pozitie_curenta] = piesa;
		pozitie_curenta++;

	}
	/// <summary>
	/// Index 0 is never removed, so the start piece stays; LastA moves back so the next piece
	/// attaches where the removed one did.
	/// </summary>
	void UndoPiesa(){
		if (pozitie_curenta > 1) {
			pozitie_curenta--;
			GameObject temp = Piese_teren [pozitie_curenta];
			Destroy (temp);
			Piese_teren [pozitie_curenta] = null;
			Piese_prefab [pozitie_curenta] = -1;
			LastA = Piese_teren [pozitie_curenta - 1].transform.FindChild ("Point_A").gameObject;
		}
	}

	// Update is called once per frame
	void Update () 
	{
		foreach (Touch t in Input.touches) {
			if(t.position.x < screenW*4){
				if(H_move <= 0){
					H_move -= t.deltaPosition.y;			
				}else{
					H_move = 0;
				}
			}else{
				// Offsets are subtracted, so dragging right moves the camera left. Once an offset
				// goes negative, the next touch resets it to 0.
				if(W_movex >= 0){
				W_movex -= t.deltaPosition.x;
				W_movey -= t.deltaPosition.y;
				}else{
					W_movex=0;
					W_movey=0;
				}
			}
		}

		transform.position = StartCam + new Vector3(W_movex ,W_movey, 0);


	}
	
	
	void SaveMap()
	{
		Piese_teren[pozitie_curenta] = ((GameObject)Instantiate(Piesa_End));
		Piese_teren[pozitie_curenta].transform.position = new Vector3(LastA.transform.position.x,LastA.transform.position.y ,LastA.transform.position.z);
		Piese_prefab[pozitie_curenta] = -1;
		// Format is "Lumea1#count#id0#id1...". Start plus pieces 5 and 7 gives
		// "Lumea1#4#-1#5#7#-1".
		Nivel += "Lumea1"+"#"+(pozitie_curenta+1);
		for(int i=0; i<pozitie_curenta+1; i++){
			if(Piese_teren[i] != null){
			Nivel += "#"+Piese_prefab[i];
			}
		}
		PlayerPrefs.SetString("Nivel", Nivel);
	}
	
	void ReadMap(string Niv){
		print (Niv);	
		string[] record =  Niv.Split('#');
		int marimetemp = int.Parse (record[1]);
		print (marimetemp+string.Empty + pozitie_curenta);
		Piese_teren = new GameObject[marimetemp];
		// record[2] is the start piece and record[count+1] the end piece, so only 3..count are
		// read. For "Lumea1#4#-1#5#7#-1" that is 5 and 7.
		for(int i=3; i<marimetemp+1; i++){
			print (record[i]);
			if(int.Parse(record[i]) != -1){
				Piese_teren[pozitie_curenta] = ((GameObject)Instantiate(Piese_teren_prefab[int.Parse(record[i])]));
				Piese_teren[pozitie_curenta].transform.position = new Vector3(LastA.transform.position.x,LastA.transform.position.y ,LastA.transform.position.z);
				LastA = Piese_teren[pozitie_curenta].transform.FindChild("Point_A").gameObject;
				
			}
			// Advances even for -1, keeping slots aligned with the saved positions.
			pozitie_curenta++;
		}

		Piese_teren[pozitie_curenta] = ((GameObject)Instantiate(Piesa_End));
		Piese_teren[pozitie_curenta].transform.position = new Vector3(LastA.transform.position.x,LastA.transform.position.y ,LastA.transform.position.z);

		
		Quaternion rot = new Quaternion (0.02435357f, 0.7066886f, -0.02435343f, 0.706686f);
		Vector3 poz = new Vector3 (-24.65929f, 40.03929f, 0f);
		// Spawns the test car at a fixed pose and hands it to CamScript before enabling it.
		GetComponent<CamScript> ().MX = (GameObject)Instantiate (TestCar, poz, rot);
		GetComponent<CamScript> ().enabled = true;
	}
}
