/*
 * Awards points for wheel tricks and shows them as fading plaques. After the first Fire1 press,
 * Update runs Velocidade and Static every frame. Velocidade sets veloScore when speed goes above
 * 90 rpm and then below 30. Static sets veloStatic after 2 seconds under 30. OnGUI shows the speed
 * plaque for 3 points or the still plaque for 1, plus the total stored in pontosTotais.
 */
using UnityEngine;

[System.Serializable]
public class SpeedScoreDisplay : MonoBehaviour {

	public WheelCollider roda;
	private float rpm;
	private bool veloMax;
	private bool veloScore;
	private bool veloStatic;
	public GUISkin skinVeloScore;
	private float timerPlaca;
	private float timerParado;
	private float iii;
	private bool ligado;
	public Vector3 screenPosition;
	public Texture speed;
	public Texture estatico;

	public Texture2D fundopreto;

	public GUISkin skinPontos;
	public int pontosParciais;
	public bool somandoPontos;
	public bool somou;
	
	// Use this for initialization
	public virtual void Start () {
		if(!PlayerPrefs.HasKey("pontosTotais"))
			PlayerPrefs.SetInt("pontosTotais", 0);
	}
	
	// Update is called once per frame
	public virtual void Update () {
		screenPosition = Camera.main.WorldToScreenPoint (transform.position);
		screenPosition.y = Screen.height - screenPosition.y;
		rpm = roda.rpm;

		if(ligado == false)
			if(Input.GetButton("Fire1"))
				ligado = true;

		if(ligado){
			this.Velocidade();
			this.Static();
		}
	}
	
	public virtual void OnGUI(){
		if(veloScore)
			this.PlacaTimer(speed, 3);

		if(veloStatic)
			this.PlacaTimer(estatico,1);

		PontosGUI ();
	}
	

	
	public virtual void Velocidade(){
		if(Mathf.Abs(rpm) > 90)
			veloMax = true;
		if( veloMax && Mathf.Abs(rpm) < 30){
			veloMax = false;
			veloScore = true;
		}
		
	}

	public virtual void Score(Texture placa,int pontos){
		GUI.skin = skinVeloScore;
		
		GUI.skin.label.fontSize = (int)(Screen.height/12.5f);
		
		Color vermelhaAux = GUI.skin.label.normal.textColor;
		// The plaque fades as timerPlaca runs from 0 to 1.
		vermelhaAux.a = 1 - timerPlaca;
		GUI.skin.label.normal.textColor = vermelhaAux;
		GUI.Label (new Rect(screenPosition.x,screenPosition.y - Screen.height/10,Screen.width/6,Screen.width/6),placa);
		// The points label slides down as timerPlaca grows; the offset depends on the current
		// frame's deltaTime.
		GUI.Label(new Rect(Screen.width*0.7f, Screen.width/3.5f + timerPlaca*2000*Time.deltaTime, Screen.width/4,Screen.height/8),"+"+pontos);
	}

	public virtual void Static(){
		if( Mathf.Abs(rpm) < 30 ){
			timerParado += 1*Time.deltaTime;
			if(timerParado > 2){
				veloStatic = true;
				timerParado = 0;
			}
		}
		else{
			timerParado = 0;
		}
	}

	public virtual void PlacaTimer(Texture placa, int pontos){
		// OnGUI runs several event passes per frame, so the timer advances only on Repaint. A
		// plaque lasts one second, and then every flag resets for the next trick.
		if(Event.current.type == EventType.Repaint)
			timerPlaca = timerPlaca + 1 * Time.deltaTime;
		if(timerPlaca < 1){
			Score(placa, pontos);
			SomaPontos(pontos);
		}
		else{
			timerPlaca = 0;
			timerParado = 0;
			veloScore = false;
			veloStatic = false;
			somou = false;
		}
	}

	public virtual void SomaPontos(int pontos){
	// The first call sets the target to the stored total plus pontos. Each later GUI pass adds one
	// to the stored total until it reaches the target, so +3 takes three passes. somou then blocks
	// adding until PlacaTimer clears it.
	if(somou == false)
		if(somandoPontos == false)
		{
			pontosParciais = PlayerPrefs.GetInt("pontosTotais") + pontos;
			somandoPontos = true;
		}
		else{
			if(PlayerPrefs.GetInt("pontosTotais") < pontosParciais)
				PlayerPrefs.SetInt("pontosTotais",PlayerPrefs.GetInt("pontosTotais") + 1);
			else{
				somandoPontos = false;
				somou = true;
			}
			 
		}
	}
	
	public virtual void PontosGUI(){
		GUI.skin = skinPontos;
		GUI.skin.label.fontSize = Screen.height/25;
		GUI.Label(new Rect(Screen.width*0.7f, Screen.width/4, Screen.width/4,Screen.width/10),"" + PlayerPrefs.GetInt("pontosTotais"));
	}

}
