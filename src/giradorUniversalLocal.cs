using System;
using UnityEngine;

[Serializable]
public class giradorUniversalLocal : MonoBehaviour
{
	public float veloX;
	public float veloY;
	public float veloZ;
	public float aceleraX;
	public float aceleraY;
	public float aceleraZ;
	public float cosX;
	public float cosY;
	public float cosZ;

	private int ligado;
	private float timer;//variavel para sen e cos
	
	public virtual void Update ()
	{
		//timer para sen e cos
		Timer();
		
		//calculo de aceleração e desaceleração
		veloX = veloX + aceleraX * Time.deltaTime * ligado + cosX * Mathf.Cos(timer) * ligado;
		// The computed velocities are not used for rotation in this class.
		veloY = veloY + aceleraY * Time.deltaTime * ligado + cosY * Mathf.Cos(timer) * ligado;
		veloZ = veloZ + aceleraZ * Time.deltaTime * ligado + cosZ * Mathf.Cos(timer) * ligado;
		
		//condição para ativar o movimento de acordo com o jogo
		if(ligado == 0 && PlayerPrefs.GetString("jogando") == "true")
		{
			ligado = 1;
		}
				
		// Rotates at a fixed rate of -4 around local X, whatever the velocity fields hold.
		transform.RotateAroundLocal(Vector3.right,-4 * Time.deltaTime * ligado);		
	}

	public virtual void Timer ()
	{
		timer += Time.deltaTime * ligado;
	}
}
