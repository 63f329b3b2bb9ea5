/*
 * Runs a two-player session on Unity's legacy networking. On start, each side loads a car prefab
 * from Resources and network-instantiates it: the server loads one model and the client loads
 * another. When a player connects, the server marks that an opponent is present and sends it the
 * stored "RandomGen" string through LevelSetup. The connecting client sends its name back through
 * TellOurName, and the server records it in playerList. On disconnect, the server clears that
 * player's RPCs, objects and list entry. The static haveOpp flag drives the label drawn in OnGUI.
 */
using UnityEngine;
using System.Collections;

public class MultiplayerSetup : MonoBehaviour 
{
	public GameObject playerPref;
	public GameObject opponentPref;

	/// <summary>
	/// Static, so every instance shares it. The client sets it in Start and the server sets it in
	/// OnPlayerConnected; OnGUI only reads it.
	/// </summary>
	public static bool haveOpp = false;

	public string gameName = "CarTest2d";
	public ArrayList playerList=new ArrayList();
	
	public string 	playerName=string.Empty;
	void Start () 
	{
		// Network state is sent 30 times a second.
		Network.sendRate = 30;
		Network.isMessageQueueRunning = true;
		if (Network.isServer) {
			print("SERVER");
			opponentPref = (GameObject)Resources.Load ("Prefabs/CAR_Police");
			GameObject car  = (GameObject)Network.Instantiate(opponentPref, new Vector3(-19.8365f, 25.89598f, 2.0f), new Quaternion(0.0f,0.7f,0.0f, 0.7f), 0);
		}

		if (Network.isClient) {
			print("CLIENT");
			haveOpp = true;
			opponentPref = (GameObject)Resources.Load ("Prefabs/CAR_Jeep");
			GameObject car  = (GameObject)Network.Instantiate(opponentPref, new Vector3(-19.8365f, 25.89598f, -8f), new Quaternion(0.0f,0.7f,0.0f, 0.7f), 0);
		}
	}
	void OnPlayerDisconnected( NetworkPlayer player ) 
	{
		Network.RemoveRPCs( player, 0 );
		Network.DestroyPlayerObjects( player );
		
		// The loop must break right after Remove, because changing an ArrayList while enumerating
		// it throws on the next step.
		foreach( FPSPlayerNode node in playerList )
		{
			if( node.networkPlayer == player )
			{
				playerList.Remove( node);
				break;
			}
		}
	}

	
	[RPC]
	void TellOurName( string name, NetworkMessageInfo info )
	{
		
		NetworkPlayer sender = info.sender;
		
		// A sender whose string form is "-1" is replaced with this instance's own Network.player,
		// so the node still gets a usable player.
		if( sender + string.Empty == "-1" )
		{
			sender = Network.player;
		}
		
		FPSPlayerNode node = new FPSPlayerNode();
		node.playerName = name;
		node.networkPlayer=sender;
		playerList.Add( node );
		print("NAME " + name);
		
	}
	
	[RPC]
	void SetServerCar( int _carid )
	{
	}

	
	[RPC]
	void SetClientCar( string _carid )
	{
	}
	
	[RPC]
	void ClientConnected(  )
	{
	}
	
	[RPC]
	void LevelSetup(string niv)
	{
		print ("RPC Level setup niv= " + niv);
		Teren.randomgen = niv;
	}


	void setPrefabs()
	{
	}

	void OnNetworkLoadedLevel()
	{
		// A quaternion of (0, 0.7, 0, 0.7) is roughly a 90-degree turn about the vertical axis.
		Quaternion rotCom= new Quaternion(0.0f,0.7f,0.0f, 0.7f);
		Vector3 posCom;
		float zPos;
		
		// The client spawns at z = 2.0, and any other role spawns at z = -8.0.
		if (Network.isClient) {
			zPos=2.0f;
		} else {
			zPos=-8.0f;
		}
		
		posCom = new Vector3 (-19.8365f, 25.89598f, zPos);
		
		if (Network.isClient) {
			print ("client");
			
			GameObject car  = (GameObject)Network.Instantiate (opponentPref, posCom, rotCom, 0);
			networkView.RPC ("ClientConnected", RPCMode.All);
		}
		if (Network.isServer) {
			print ("server");

			GameObject car  = (GameObject)Network.Instantiate (playerPref, posCom, rotCom, 0);

		}

		if (Network.isClient) {
			GameObject carOpp = GameObject.FindGameObjectWithTag("CarOpp");
			carOpp.transform.position =new Vector3(carOpp.transform.position.x, carOpp.transform.position.y, 2.0f); 
			
			GameObject carHe = GameObject.FindGameObjectWithTag("Car");
			carOpp.transform.position =new Vector3(carOpp.transform.position.x, carOpp.transform.position.y, 2.0f); 
			
		}
	}
	void OnPlayerConnected( NetworkPlayer player ) 
	{	
		haveOpp = true;
		Debug.Log( "Player  connected from " + player.ipAddress + ":" + player.port );
		// Only the connecting player receives this RPC, and it carries the server's stored string
		// into Teren.randomgen on that client.
		networkView.RPC("LevelSetup", player, PlayerPrefs.GetString("RandomGen"));
		
	}
	
	void OnConnectedToServer( ) 
	{	
		Debug.Log( "Connected to server");
		networkView.RPC("TellOurName", RPCMode.Server, playerName);
		
	}

	void OnDisconnectedFromServer()
	{	
	}
	
	
	/// <summary>
	/// Holds one entry per named player; networkPlayer is the key matched on disconnect.
	/// </summary>
	public class FPSPlayerNode 
	{
		public string playerName;
		public NetworkPlayer networkPlayer;
		public int kills;
		public int deaths;
	}
	
	void OnGUI()
	{
		if(haveOpp)
			GUI.Label(new Rect (100,100,600,100),"You have an opponent. play");
		else 
				
			GUI.Label(new Rect (100,100,600,100),"You don't have an opponent. wait");
		
	}
}
