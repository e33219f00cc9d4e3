using UnityEngine;

/// <summary>
/// Menu level selector on painelBotoes; start.cs turns it on and off. While enabled, a click on one
/// of the panel's level buttons loads the level named like that button.
/// </summary>
public class BotaoSeletor : MonoBehaviour {

	public virtual void Update (){
		if(Input.GetMouseButtonDown ( 0 )){
		Ray ray =  Camera.main.ScreenPointToRay ( Input.mousePosition );
		RaycastHit hit = new RaycastHit ();
			if (Physics.Raycast(ray, out hit) && hit.collider.transform.parent == transform)
				Application.LoadLevel(hit.collider.gameObject.name);
		}
	}
}
