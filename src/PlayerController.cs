/*
 * Drives the unicycle player. A single input button steers a wheel collider through motor torque,
 * while the body, mustache and arm animations follow the wheel's rpm. State is shared with other
 * scripts through PlayerPrefs keys such as "jogando", "levelatual", "control" and "EstadoBracos".
 * A hit on an object tagged "inimigo" or "borda" outside a completed level loosens the rigidbody
 * and marks game over; Update then reloads the level about 0.9 s later. The run starts in
 * RealStart, either on a press or automatically when the level's saved counters allow it.
 */
using UnityEngine;
public class PlayerController : MonoBehaviour {
		public WheelCollider roda;
		public float torque,vento;
		/// <summary>
		/// 0 before the run starts; after that -1 or 1, the sign of the wheel torque.
		/// </summary>
		public int direcao;
		Vector3 origem;
		public int ponto;
		public GameObject corpo;
		bool gameover=false;
		float  resetTimer;
		public float centrodeMassa;
		public GameObject explosao;
		
		public bool firstStart ;
		public GameObject ventilador;
		public SmoothFollow followScript;
	public Transform shoulder,shoulder2,shoulder3; 
	public AudioSource somMonociclo,somEspatifo;
	public GameObject bigodao,espatifo;
		
	
		public PlayerController (){
			this.torque = 600f;
			this.origem = new Vector3(0,1,0);
		}
		
		public virtual void Start (){
		
		}
		
		public virtual void OnEnable (){
			
			// Copies out the centre of mass, sets its height to centrodeMassa and assigns it back,
			// since it is a struct.
			Vector3 centro = this.rigidbody.centerOfMass;
			centro.y = this.centrodeMassa;
			this.rigidbody.centerOfMass = centro;
			Jogando("start");
			SetagemAnimacoes();
		Component[] audios = GetComponents(typeof(AudioSource));
		somMonociclo = (AudioSource)audios[0];
		// Picks one of the AudioSources at indexes 1 to 5 as the crash sound. The int Random.Range
		// excludes 6, and index 0 is the wheel sound.
		somEspatifo = (AudioSource)audios[UnityEngine.Random.Range(1,6)];
			followScript = (SmoothFollow)(GameObject.FindGameObjectWithTag ( "MainCamera" ).GetComponent ( typeof( SmoothFollow ) ));
			// The second character of the scene name must be a digit, the world number; a name
			// whose second character is 3 stores 3.
			PlayerPrefs.SetInt("Mundo", int.Parse ( Application.loadedLevelName.Substring(1,1) ));
			gameover = false;
		// Reloading the level that GameOver saved as "levelatual" leaves firstStart false, so play
		// resumes without the start screen.
		if( Application.loadedLevelName == PlayerPrefs.GetString( "levelatual" ) ){
				firstStart = false;
		} else {
				firstStart = true;
			}

		}
		
		
		public virtual void Update (){
			if(gameover == true){
			ResetLevel();	
			}
			// Input and animation run only after the start screen is finished and before game
			// over.
			if(firstStart == false && gameover == false){
			Animacao();	
			Controlador();
			}
			
			if(ventilador != null){
			// Wind adds veloX × 0.03 to the motor torque in Controlador; for example, veloX 100
			// adds 3.
			vento = ventilador.GetComponent<giradorUniversal>().veloX * 0.03f;	
			}
			Bracos();
			Sons();
			// Once StartGUI on this object reports its start finished, it is disabled and
			// firstStart is cleared, which enables input from the next frame.
			if(((StartGUI)GetComponent(typeof(StartGUI))).firstStart == false){
				((StartGUI)GetComponent(typeof(StartGUI))).enabled = false;
				firstStart = false;
			}
		}
		
		//--COLISIONS--//
		
		public virtual void OnCollisionEnter ( Collision  other ) {
		// Hits are ignored once "jogando" is levelComplete or mundoComplete, so a late collision
		// cannot end a finished level.
		if(other.gameObject.tag == "inimigo" && PlayerPrefs.GetString("jogando") != "levelComplete" && PlayerPrefs.GetString("jogando") != "mundoComplete")
		{
			GameObject.Instantiate(explosao,( other.contacts[0].point),Quaternion.identity);
			ContatoFisico();
			GameOver();
			SomEspatifo();
			
			} else if(other.gameObject.tag == "borda" && PlayerPrefs.GetString("jogando") != "levelComplete" && PlayerPrefs.GetString("jogando") != "mundoComplete")
			{
			ContatoFisico();
			GameOver();
			
			}
        
        }
		
		public virtual void OnTriggerEnter ( Collider  other ) {
		if( other.gameObject.tag == "inimigo" && PlayerPrefs.GetString("jogando") != "levelComplete" && PlayerPrefs.GetString("jogando") != "mundoComplete")	{
			
			GameOver();
			
			}
		
		}
        
        public virtual void SomEspatifo (){
		if(!espatifo.audio.isPlaying)espatifo.audio.Play();
		}
		public virtual void GameOver (){
			// Ends the run: Update reloads the level through ResetLevel, and the reload skips the
			// start screen because this level becomes "levelatual".
			gameover = true;
			Jogando("gameOver");
			PlayerPrefs.SetString("levelatual", Application.loadedLevelName);
		}
		public virtual void ResetLevel (){
		
			resetTimer += Time.deltaTime;
			// The reload happens on the first frame where the accumulated time passes 0.9 s.
			if(resetTimer>0.9f){
			Application.LoadLevel(Application.loadedLevel);
			}
		}
		
		public virtual void Controlador (){
			if(direcao == 0) {
			        // Auto-start happens when this level's "k" pref is above 5 and its "a" pref is
			        // not 2. Otherwise holding Fire1 starts the run.
			        if( PlayerPrefs.GetInt( Application.loadedLevelName + "k" ) > 5 &&  PlayerPrefs.GetInt( Application.loadedLevelName + "a" ) != 2 ) {
					RealStart();
				} else if( Input.GetButton ( "Fire1" ) == true ) {
					RealStart();
				}
										
             } else // Define the direction according to input
                {
			// Torque uses the direction from the previous frame, so input takes effect one frame
			// later. Example: torque 600, direcao -1 and vento 3 give -597.
			roda.motorTorque = torque * direcao + vento;            
			    // Control 1 is toggle mode, where each press reverses direction. Any other value
			    // is hold mode: held gives -1, released gives 1.
			    if(PlayerPrefs.GetInt("control") == 1){
				if(Input.GetButtonDown ( "Fire1" ) == true) { direcao = -1 * direcao; }
			   } else  
				if(Input.GetButton ( "Fire1" ) == true) {
				
				direcao = -1;
				} 
				else  {direcao = 1;}
								
				
	}
		}

		public virtual void Animacao (){
		
			// The spin speed follows rpm with the opposite sign; rpm 50 gives speed -10.
			corpo.animation["GiroGeral"].speed = this.roda.rpm * -0.2f;
				
				// PendeCorpo is posed by time rather than played. At rpm 0 it holds the middle of
				// the clip, and each rpm shifts the pose by 0.02 s.
				corpo.animation["PendeCorpo"].time = this.roda.rpm * 0.02f + corpo.animation["PendeCorpo"].length*0.5f;
				
			if( corpo.animation["GiraBraco"] ){	
				corpo.animation["GiraBraco"].speed = this.roda.rpm * -0.2f;
			}
				
				// Clamps the mustache clip to 0–0.66 s, while the speed set below pushes it toward
				// one end.
				if(bigodao.animation["bigode"].time < 0 ){
					bigodao.animation["bigode"].time = 0;
				}else if(bigodao.animation["bigode"].time > 0.66f){
					bigodao.animation["bigode"].time = 0.66f;
				}
				
				if(direcao > 0){
				bigodao.animation["bigode"].speed = -2;	
					}else if(direcao < 0){
						bigodao.animation["bigode"].speed = 2;	
						}
		}
		
		public virtual void Jogando (string situacao){
			PlayerPrefs.SetString("jogando",situacao);
		}
		
		/// <summary>
		/// Puts the state on the given layer at full weight, limits it to restricao's hierarchy and
		/// starts it at posicao.
		/// </summary>
		public virtual void MisturaAnimacao ( AnimationState estado, Transform restricao, int layer, float posicao ){
			
				estado.layer = layer;
				estado.weight = 1.0f;
				estado.blendMode = AnimationBlendMode.Blend;
				estado.AddMixingTransform( restricao );
				estado.time = posicao;
		
		}
		
		public virtual void AnimacaoOver ( AnimationState estado, Transform restricao, int camada ){
				estado.layer = camada;
				estado.speed = 2f;
				estado.weight = 0.5f;
				corpo.animation["PendeCorpo"].weight = 0.5f;
				corpo.animation["GiroGeral"].weight = 0.5f;
				estado.blendMode = AnimationBlendMode.Blend;
				
		}
		
		public virtual void Bracos (){
		   
		   // EstadoBracos 1 plays the clap once and then holds it. 0 rewinds the clap and then
		   // restores the arm spin. 2 plays this world's final clip. 3 slows time to 0.1 and plays
		   // FinalGeral.
		   if(PlayerPrefs.GetInt("EstadoBracos") == 1){
			  
			  if( corpo.animation["BatePalma"].time < corpo.animation["BatePalma"].length ){
			 if( corpo.animation["GiraBraco"] ) corpo.animation["GiraBraco"].weight = 0f;
			  corpo.animation["BatePalma"].weight = 1;
			  corpo.animation["BatePalma"].speed = 1;
			  }else corpo.animation["BatePalma"].speed = 0;
			  }
			  
			  if(PlayerPrefs.GetInt("EstadoBracos") == 0){
			   if( corpo.animation["GiraBraco"] != null ){
			     if(corpo.animation["BatePalma"].time > 0 ){
				 corpo.animation["BatePalma"].speed = -1;
				 }else{
					 corpo.animation["BatePalma"].speed = 0;
					 if( corpo.animation["GiraBraco"] ) corpo.animation["GiraBraco"].weight = 1;
					 corpo.animation["BatePalma"].weight = 0.2f;
					 }
					 
				 }
			  }
			  
			  if(PlayerPrefs.GetInt("EstadoBracos") == 2){
			    
				 if( corpo.animation["GiraBraco"] ) corpo.animation["GiraBraco"].weight = 0;
				 corpo.animation["BatePalma"].weight = 0;
				 corpo.animation.Play( "Final"+Application.loadedLevelName.Substring(1,1) );
				 corpo.animation["Final"+Application.loadedLevelName.Substring(1,1)].weight = 1;
				 corpo.animation["Final"+Application.loadedLevelName.Substring(1,1)].speed = 10;
				 
				  }
				  
			  if(PlayerPrefs.GetInt("EstadoBracos") == 3){
				  
			  Time.timeScale = 0.1f;	
			  
			  if( corpo.animation["GiraBraco"] ) corpo.animation["GiraBraco"].weight = 0;
			  corpo.animation["BatePalma"].weight = 0;
			  corpo.animation["PendeCorpo"].weight = 0;
			  corpo.animation["GiroGeral"].weight = 0;
				
				corpo.animation.Stop( "GiroGeral" );
				corpo.animation.Stop( "PendeCorpo" );
				corpo.animation.Play  ( "FinalGeral" );
				
				corpo.animation["FinalGeral"].weight = 1;
				corpo.animation["FinalGeral"].speed = 10;
			  // Past 1.5 clip lengths, time jumps back to half a length, so the clip keeps
			  // replaying from its middle.
			  if(corpo.animation["FinalGeral"].time > corpo.animation["FinalGeral"].length*1.5f)corpo.animation["FinalGeral"].time = corpo.animation["FinalGeral"].length/2;
				
		      }
		}
		
		public virtual void ContatoFisico (){
		// Called on a crash just before GameOver, so the body stays loose until the reload.
		this.rigidbody.useGravity = false;
		this.rigidbody.mass = 0.001f;
		this.rigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;
		this.rigidbody.constraints = RigidbodyConstraints.None;
        
        }
		
		
		public virtual void Sons (){
		
		// For example, rpm -50 gives volume 0.5 and pitch 1.4.
		somMonociclo.volume = Mathf.Abs(roda.rpm*0.01f);
		somMonociclo.pitch = 1 + Mathf.Abs(roda.rpm*0.008f);
		
		}
		
		/// <summary>
		/// Sets up the animation layers: body spin as the base, PendeCorpo on layer 3, GiraBraco on
		/// 4, clap on 10 and the world's final clip on 20. Higher layers override lower ones. Ends
		/// by resetting EstadoBracos to 0.
		/// </summary>
		public virtual void SetagemAnimacoes (){
		
		bigodao.animation.Play();
           	bigodao.animation["bigode"].speed = 0f;
           	// The mustache starts frozen at the middle of its clip.
           	bigodao.animation["bigode"].time = bigodao.animation["bigode"].length/2;
           	
		corpo.animation["GiroGeral"].speed = 0;
		corpo.animation.Play("GiroGeral");
		MisturaAnimacao(corpo.animation["PendeCorpo"],shoulder,3, corpo.animation["PendeCorpo"].length*0.5f);
		corpo.animation.Play("PendeCorpo");
		corpo.animation["PendeCorpo"].speed = 0;
		if( corpo.animation["GiraBraco"] ){
		MisturaAnimacao(corpo.animation["GiraBraco"],shoulder2,4, corpo.animation["GiraBraco"].length*0.5f);
		corpo.animation.Play("GiraBraco");
		}
		MisturaAnimacao(corpo.animation["BatePalma"],shoulder2,10, 0f);
		corpo.animation.Play("BatePalma");
		MisturaAnimacao(corpo.animation["Final"+Application.loadedLevelName.Substring(1,1)],shoulder2,20, 0f);
		PlayerPrefs.SetInt("EstadoBracos",0);
		}
		
		public virtual void AnimaComemora (){
		
			// Adds a "Final" clip with frame ranges chosen by the world digit; digits other than 1
			// to 5 add nothing.
			if(Application.loadedLevelName.Substring(1,1) == "1")
		corpo.animation.AddClip( animation.clip , "Final", 650, 680);//Mundo1
		else if(Application.loadedLevelName.Substring(1,1) == "2")
		corpo.animation.AddClip( animation.clip , "Final", 1176, 1207);//Mundo2
		else if(Application.loadedLevelName.Substring(1,1) == "3")
		corpo.animation.AddClip( animation.clip , "Final", 1233, 1282);//Mundo3
		else if(Application.loadedLevelName.Substring(1,1) == "4")
		corpo.animation.AddClip( animation.clip , "Final", 1282, 1321);//Mundo4	
		else if(Application.loadedLevelName.Substring(1,1) == "5")
		corpo.animation.AddClip( animation.clip , "Final", 1326, 1372);//Mundo5		
		}
		
		public virtual void RealStart (){
					// Moving direcao off 0 ends the waiting state, so Controlador steers from now
					// on.
					direcao = -1;
					Jogando("true");
	                audio.Play();
	               ((SituacaoJogando)GetComponent(typeof(SituacaoJogando))).enabled = false;
	               // Camera following begins only once the run starts.
	               followScript.enabled = true;
		}
	}
