/*
 * Sets up a camera that follows a car from the side and scrolls the scenery behind it. Start picks
 * gravity by scene name, then calls setTextures to load that scene's textures onto Layer2's
 * materials, the four Mat fields and the optional Cer object. Update finds the car by its Car tag,
 * then trails it and widens or narrows the orthographic view by its forward speed. FixedUpdate
 * turns the same speed into a different texture scroll rate for each Mat and a slow spin of
 * Layer2. Update and FixedUpdate both do nothing with the car until MX has been found.
 */
using UnityEngine;

public class CamScript : MonoBehaviour {

	/// <summary>
	/// Update fills this from the first object tagged Car while it is null, and every later frame
	/// reads its rigidbody velocity, so that object needs a Rigidbody.
	/// </summary>
	public GameObject MX; //Coche principal
	public GameObject[] M;
	/// <summary>
	/// Starting horizontal offsets for Mat_0 to Mat_2, while offset_3 starts at 0. FixedUpdate adds
	/// to each one and writes offset_n into Mat_n, so the values grow while the car moves forward
	/// and are never wrapped or reset.
	/// </summary>
	private float offset_0 = 0.2f;
	private float offset_1 = 0.4f;
	private float offset_2 = 0.7f;
	private float offset_3;
	private float fieldofview;

    /// <summary>
    /// Background materials that FixedUpdate scrolls horizontally at four different rates.
    /// setTextures swaps their textures per scene.
    /// </summary>
    public Material Mat_0;
    public Material Mat_1;
    public Material Mat_2;
    public Material Mat_3;

	/// <summary>
	/// setTextures indexes materials 0 to 7 on this object in every named scene, so its renderer
	/// needs at least eight materials. FixedUpdate spins it while the car moves.
	/// </summary>
	public GameObject Layer2;
	/// <summary>
	/// Optional sky object; each scene case checks it for null before setting its texture.
	/// </summary>
	public GameObject Cer;


	void Start () {

        // Physics.gravity is a global setting that survives scene loads, so it is reset to the
        // normal value here before Moon or Mars override it; without this, a later scene would
        // keep the lighter gravity.
        Physics.gravity = new Vector3(0, -9.8f, 0);


        if (Application.loadedLevelName == "Moon")
        {

            // Weaker downward pull for this scene; the Mars branch below uses -6.
            Physics.gravity = new Vector3(0, -4, 0);


            Layer2.transform.position = new Vector3(Layer2.transform.position.x, Layer2.transform.position.y, Layer2.transform.position.z);
        }

        if (Application.loadedLevelName == "Mars")
        {
            Physics.gravity = new Vector3(0, -6, 0);


            Layer2.transform.position = new Vector3(Layer2.transform.position.x, Layer2.transform.position.y, Layer2.transform.position.z);
        }

        if (Application.loadedLevelName == "Teren_LoadEditor")
        {
            // Disabling the component stops Update and FixedUpdate in this scene, but the rest of
            // Start still runs, so setTextures is called with a name that matches no case.
            this.enabled = false;
        }
        fieldofview = camera.fieldOfView;

        setTextures(Application.loadedLevelName); 
	}

    /// <summary>
    /// Chooses texture assets by scene name and assigns them to Layer2's materials, Cer and Mat_0
    /// to Mat_3. Resources.Load returns null for a path it cannot find, which leaves that slot
    /// without a texture instead of throwing. A name with no case changes nothing beyond the tiling
    /// reset.
    /// </summary>
    private void setTextures(string name)
    {

        // Tiling of materials 0 to 3 goes back to 1 by 1 for every scene before the switch;
        // materials 4 to 7 keep whatever tiling they already had.
        Layer2.renderer.materials[0].mainTextureScale = new Vector2(1, 1);
        Layer2.renderer.materials[1].mainTextureScale = new Vector2(1, 1);
        Layer2.renderer.materials[2].mainTextureScale = new Vector2(1, 1);
        Layer2.renderer.materials[3].mainTextureScale = new Vector2(1, 1);

        switch(name)
        {
            case "Mountain":

                Layer2.renderer.materials[0].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Mountain/Mountain_Layer_A");
                Layer2.renderer.materials[1].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Mountain/Mountain_Layer_B");
                Layer2.renderer.materials[2].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Mountain/Mountain_Layer_C");
                Layer2.renderer.materials[3].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Mountain/Mountain_Layer_D");
                Layer2.renderer.materials[4].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Mountain/Mountain_Layer_E");
                Layer2.renderer.materials[5].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Mountain/Mountain_Layer_F");
                Layer2.renderer.materials[6].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Mountain/Mountain_Layer_H");
                // In this scene only, materials 6 and 7 are shifted down by 0.045 of the texture
                // height. Other cases do not touch these offsets.
                Layer2.renderer.materials[6].mainTextureOffset = new Vector2(0, -0.045f);
                Layer2.renderer.materials[7].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Mountain/Mountain_Layer_G");
                Layer2.renderer.materials[7].mainTextureOffset = new Vector2(0, -0.045f);

                if (Cer != null)
                {
                    Cer.renderer.material.mainTexture = (Texture2D)Resources.Load("Worlds_textures/Mountain/Mountain_sky");
                }
                // Mat_0 and Mat_1 share one image and Mat_2 and Mat_3 another, yet they still move
                // apart because FixedUpdate scrolls each at its own rate.
                Mat_0.mainTexture = (Texture2D)Resources.Load("Worlds_textures/Mountain/Mountain_bk1");
                Mat_1.mainTexture = (Texture2D)Resources.Load("Worlds_textures/Mountain/Mountain_bk1");
                Mat_2.mainTexture = (Texture2D)Resources.Load("Worlds_textures/Mountain/Mountain_bk2");
                Mat_3.mainTexture = (Texture2D)Resources.Load("Worlds_textures/Mountain/Mountain_bk2");

                print("Move UP");
                // Mountain and Snow raise Layer2 by 10 world units. The other scenes leave it
                // where it was placed.
                Layer2.transform.position = new Vector3(Layer2.transform.position.x, Layer2.transform.position.y + 10, Layer2.transform.position.z);
                break;

            case "Snow":
                Layer2.renderer.materials[0].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Snow/Snow_layer_A");
                Layer2.renderer.materials[1].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Snow/Snow_layer_B");
                Layer2.renderer.materials[2].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Snow/Snow_layer_C");
                Layer2.renderer.materials[3].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Snow/Snow_layer_D");
                Layer2.renderer.materials[4].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Snow/Snow_layer_E");
                Layer2.renderer.materials[5].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Snow/Snow_layer_F");
                Layer2.renderer.materials[6].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Snow/Snow_layer_G");
                Layer2.renderer.materials[7].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Snow/Snow_layer_H");

                if (Cer != null)
                {
                    Cer.renderer.material.mainTexture = (Texture2D)Resources.Load("Worlds_textures/Snow/snow_sky");
                }
                Mat_0.mainTexture = (Texture2D)Resources.Load("Worlds_textures/Snow/Snow_mountains");
                Mat_1.mainTexture = (Texture2D)Resources.Load("Worlds_textures/Snow/Snow_mountains");
                Mat_2.mainTexture = (Texture2D)Resources.Load("Worlds_textures/Snow/Snow_mountains");
                Mat_3.mainTexture = (Texture2D)Resources.Load("Worlds_textures/Snow/Snow_mountains");

                Layer2.transform.position = new Vector3(Layer2.transform.position.x, Layer2.transform.position.y + 10, Layer2.transform.position.z);

                break;

            case "Desert":
                // Every Desert slot, the four scrolling materials included, gets the same image,
                // so only the scroll rates set them apart. Moon and Mars do the same with their
                // own images.
                Layer2.renderer.materials[0].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Desert/desert-layer_2");
                Layer2.renderer.materials[1].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Desert/desert-layer_2");
                Layer2.renderer.materials[2].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Desert/desert-layer_2");
                Layer2.renderer.materials[3].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Desert/desert-layer_2");
                Layer2.renderer.materials[4].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Desert/desert-layer_2");
                Layer2.renderer.materials[5].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Desert/desert-layer_2");
                Layer2.renderer.materials[6].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Desert/desert-layer_2");
                Layer2.renderer.materials[7].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Desert/desert-layer_2");
                if (Cer != null)
                {
                    Cer.renderer.material.mainTexture = (Texture2D)Resources.Load("Worlds_textures/Desert/desert_sky");
                }
                Mat_0.mainTexture = (Texture2D)Resources.Load("Worlds_textures/Desert/desert-layer_2");
                Mat_1.mainTexture = (Texture2D)Resources.Load("Worlds_textures/Desert/desert-layer_2");
                Mat_2.mainTexture = (Texture2D)Resources.Load("Worlds_textures/Desert/desert-layer_2");
                Mat_3.mainTexture = (Texture2D)Resources.Load("Worlds_textures/Desert/desert-layer_2");
                break;

            case "Moon":
                Layer2.renderer.materials[0].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Moon/moon_bktot");
                Layer2.renderer.materials[1].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Moon/moon_bktot");
                Layer2.renderer.materials[2].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Moon/moon_bktot");
                Layer2.renderer.materials[3].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Moon/moon_bktot");
                Layer2.renderer.materials[4].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Moon/moon_bktot");
                Layer2.renderer.materials[5].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Moon/moon_bktot");
                Layer2.renderer.materials[6].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Moon/moon_bktot");
                Layer2.renderer.materials[7].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Moon/moon_bktot");

                if (Cer != null)
                {
                    Cer.renderer.material.mainTexture = (Texture2D)Resources.Load("Worlds_textures/Moon/moon_sky");
                }
                Mat_0.mainTexture = (Texture2D)Resources.Load("Worlds_textures/Moon/moon_bktot");
                Mat_1.mainTexture = (Texture2D)Resources.Load("Worlds_textures/Moon/moon_bktot");
                Mat_2.mainTexture = (Texture2D)Resources.Load("Worlds_textures/Moon/moon_bktot");
                Mat_3.mainTexture = (Texture2D)Resources.Load("Worlds_textures/Moon/moon_bktot");
                break;

            case "City":
                Layer2.renderer.materials[0].mainTexture = (Texture2D)Resources.Load("Worlds_textures/City/Layer_Buildings_01");
                Layer2.renderer.materials[1].mainTexture = (Texture2D)Resources.Load("Worlds_textures/City/Layer_Buildings_02");
                Layer2.renderer.materials[2].mainTexture = (Texture2D)Resources.Load("Worlds_textures/City/Layer_Buildings_03");
                Layer2.renderer.materials[3].mainTexture = (Texture2D)Resources.Load("Worlds_textures/City/Layer_Buildings_04");
                Layer2.renderer.materials[4].mainTexture = (Texture2D)Resources.Load("Worlds_textures/City/Layer_Buildings_05");
                Layer2.renderer.materials[5].mainTexture = (Texture2D)Resources.Load("Worlds_textures/City/Layer_Buildings_06");
                Layer2.renderer.materials[6].mainTexture = (Texture2D)Resources.Load("Worlds_textures/City/Layer_Buildings_07");
                Layer2.renderer.materials[7].mainTexture = (Texture2D)Resources.Load("Worlds_textures/City/Layer_Buildings_08");
                if (Cer != null)
                {
                    // City shares the Mountain sky texture.
                    Cer.renderer.material.mainTexture = (Texture2D)Resources.Load("Worlds_textures/Mountain/Mountain_sky");
                }
                Mat_0.mainTexture = (Texture2D)Resources.Load("Worlds_textures/City/city_bk");
                Mat_1.mainTexture = (Texture2D)Resources.Load("Worlds_textures/City/city_bk");
                Mat_2.mainTexture = (Texture2D)Resources.Load("Worlds_textures/City/city_bk");
                Mat_3.mainTexture = (Texture2D)Resources.Load("Worlds_textures/City/city_bk");
                break;

            case "Forest":
                Layer2.renderer.materials[0].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Forest/Layer_1");
                Layer2.renderer.materials[1].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Forest/Layer_2");
                Layer2.renderer.materials[2].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Forest/Layer_3");
                Layer2.renderer.materials[3].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Forest/Layer_4");
                // Forest repeats its four layer images in slots 4 to 7.
                Layer2.renderer.materials[4].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Forest/Layer_1");
                Layer2.renderer.materials[5].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Forest/Layer_2");
                Layer2.renderer.materials[6].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Forest/Layer_3");
                Layer2.renderer.materials[7].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Forest/Layer_4");
                if (Cer != null)
                {
                    Cer.renderer.material.mainTexture = (Texture2D)Resources.Load("Worlds_textures/Forest/forest_sky");
                }
                Mat_0.mainTexture = (Texture2D)Resources.Load("Worlds_textures/Forest/forest-layer");
                Mat_1.mainTexture = (Texture2D)Resources.Load("Worlds_textures/Forest/forest-layer");
                Mat_2.mainTexture = (Texture2D)Resources.Load("Worlds_textures/Forest/forest-layer");
                Mat_3.mainTexture = (Texture2D)Resources.Load("Worlds_textures/Forest/forest-layer");
                break;
            case "Mars":
                Layer2.renderer.materials[0].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Mars/Layer_mars");
                Layer2.renderer.materials[1].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Mars/Layer_mars");
                Layer2.renderer.materials[2].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Mars/Layer_mars");
                Layer2.renderer.materials[3].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Mars/Layer_mars");
                Layer2.renderer.materials[4].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Mars/Layer_mars");
                Layer2.renderer.materials[5].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Mars/Layer_mars");
                Layer2.renderer.materials[6].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Mars/Layer_mars");
                Layer2.renderer.materials[7].mainTexture = (Texture2D)Resources.Load("Worlds_textures/Mars/Layer_mars");
                if (Cer != null)
                {
                    Cer.renderer.material.mainTexture = (Texture2D)Resources.Load("Worlds_textures/Mars/mars_sky");
                }
                Mat_0.mainTexture = (Texture2D)Resources.Load("Worlds_textures/Mars/mars_background");
                Mat_1.mainTexture = (Texture2D)Resources.Load("Worlds_textures/Mars/mars_background");
                Mat_2.mainTexture = (Texture2D)Resources.Load("Worlds_textures/Mars/mars_background");
                Mat_3.mainTexture = (Texture2D)Resources.Load("Worlds_textures/Mars/mars_background");
                break;
        }
    }
	
	void Update () {
		//Camara seguidora
		if(MX==null){

			// Server, client and offline play all run the same tag search. It repeats every frame
			// until an object tagged Car exists, because FindGameObjectWithTag returns null when
			// there is none.
			if(Network.isServer){
				MX= GameObject.FindGameObjectWithTag("Car");
			}
			else if(Network.isClient){
				MX= GameObject.FindGameObjectWithTag("Car");
			}
			else{
				MX= GameObject.FindGameObjectWithTag("Car");
			}

		}else{

			// Above 8.8 units per second forward, the view widens by 0.04 per frame up to about
			// 11. Otherwise it narrows back toward 7.5. From 7.5, widening takes 88 frames (7.5 +
			// 88 × 0.04 = 11.02). The step is per frame rather than scaled by time, so the size
			// can stop slightly past either bound.
			if(MX.rigidbody.velocity.x>8.8f){
				if(camera.orthographicSize<11){
					camera.orthographicSize+=0.04f;
				}

			}else{
				if(camera.orthographicSize>7.5f){
					camera.orthographicSize-=0.04f;

				}
			}

			// Keeps the camera 2 units ahead of and 3 above the car. Its own z is left unchanged,
			// so the depth set in the scene stays in place.
			transform.position=new Vector3 (MX.transform.position.x+2,MX.transform.position.y+3,transform.position.z);
			
		}
	}

	/// <summary>
	/// The offsets advance, and Layer2 turns 2 degrees per second about its local up axis, only
	/// while the car moves forward faster than 1 unit per second. When the car is slower, the
	/// offsets hold still but are still written every step.
	/// </summary>
	void FixedUpdate(){
		if(MX!=null){

			//Moviment de les montanyes
			if(MX.rigidbody.velocity.x>1f){
				// The rates stand in a 9:6:3:1 ratio, so Mat_0 scrolls fastest and Mat_3 slowest,
				// which gives the depth effect. At 20 units per second, one step adds 20 × 0.0009
				// / 40 = 0.00045 to offset_0 and 0.00005 to offset_3. Reversing does not scroll
				// back, because only velocity above 1 counts.
				offset_0+=MX.rigidbody.velocity.x*0.0009f/40;
				offset_1+=MX.rigidbody.velocity.x*0.0006f/40;
				offset_2+=MX.rigidbody.velocity.x*0.0003f/40;
				offset_3+=MX.rigidbody.velocity.x*0.0001f/40;

				//Moviment de la escena
				Layer2.transform.Rotate(Vector3.up,(2)*Time.deltaTime);

			}
			
			//Moviment de les montanyes
			Mat_0.mainTextureOffset = new Vector2 (offset_0, 000);
			// Only the horizontal offset is driven. The vertical part is set to 0 each step, so it
			// replaces any vertical offset these materials had.
			Mat_1.mainTextureOffset = new Vector2 (offset_1, 000);
			Mat_2.mainTextureOffset = new Vector2 (offset_2, 000);
			Mat_3.mainTextureOffset = new Vector2 (offset_3, 000);
		}
	}
}
