/*
 * After the first Fire1 hold, repeats a cycle: stay put for timerComeco seconds, sink toward
 * height deslocaY until timerComeco plus timerFica, then climb back to the starting height and
 * restart.
 */
using System;
using UnityEngine;

[Serializable]
public class teclaXilo : MonoBehaviour
{
	private int andando;
	public float timerComeco;
	public float timerFica;
	public float veloDesce;
	public float veloSobe;
	public float deslocaY;
	private float timerCiclo;	
	private float timerTotal; 
	private float posicaoInicial;
	
	public virtual void Start ()
	{
		// The time at which sinking ends and climbing begins in each cycle.
		timerTotal = timerFica + timerComeco;
		// The starting height is the limit Sobe rises back to.
		posicaoInicial = transform.position.y;
	}
	
	//perna sobe e desce em um tempo
	public virtual void Update ()
	{
		if(Input.GetButton("Fire1"))
		{
			andando = 1;
		}
		
		// With timerComeco 0.5 and timerFica 1: still until 0.5 seconds, sinking from 0.5 to 1.5,
		// climbing after 1.5 until home.
		timerCiclo = timerCiclo + (1 * Time.deltaTime * andando);

		if(timerCiclo > timerComeco && timerCiclo < timerTotal)
		{
			Desce(deslocaY,veloDesce);
		}
		else if(timerCiclo > timerTotal)
		{
			Sobe(posicaoInicial,veloSobe);
		}
	}

	public virtual void Sobe (float limite, float velocidade)
	{
		
		if(transform.position.y < limite)
		{
			transform.Translate(0, velocidade * Time.deltaTime, 0);
		}
		else
		{
			Vector3 posicao = transform.position;
			posicao.y = limite;
			transform.position = posicao;
			// The cycle restarts only once the starting height is reached again.
			timerCiclo = 0;
		}
	}
	
	public virtual void Desce (float limite, float velocidade)
	{
		
		if(transform.position.y > limite)
		{
			transform.Translate(0, velocidade * Time.deltaTime * -1, 0);
		}
		else
		{
			Vector3 posicao = transform.position;
			posicao.y = limite;
			transform.position = posicao;
		}
	}
}
