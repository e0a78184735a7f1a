/*
 * Forwards one animation command to up to five optional buttons (close, menu, restart, share,
 * rate), each driven by its ButtonAnim component. SetInitButtonsState resets them, and SetMoveIn
 * and SetMoveOut animate them; PanelMove calls the reset before its panel slides in and SetMoveIn
 * once it arrives, so the buttons appear only after the panel stops. Each assigned button object
 * must carry a ButtonAnim.
 */
using UnityEngine;

public class PanelButtons : MonoBehaviour {

	public GameObject closeButton;
	public GameObject menuButton;
	public GameObject restartButton;
	public GameObject shareButton;
	public GameObject rateButton;

	// Use this for initialization
	void Start () {
		
	}

	public void SetInitButtonsState()
	{
		// Every slot is null-checked, so a panel can leave the buttons it lacks unassigned.
		if(closeButton != null)
		{
			closeButton.GetComponent<ButtonAnim>().SetInitState();
		}
		if(menuButton != null)
		{
			menuButton.GetComponent<ButtonAnim>().SetInitState();
		}
		if(restartButton != null)
		{
			restartButton.GetComponent<ButtonAnim>().SetInitState();
		}
		if(shareButton != null)
		{
			shareButton.GetComponent<ButtonAnim>().SetInitState();
		}
		if(rateButton != null)
		{
			rateButton.GetComponent<ButtonAnim>().SetInitState();
		}
	}

	public void SetMoveIn()
	{
		if(closeButton != null)
		{
			closeButton.GetComponent<ButtonAnim>().SetMoveIn();
		}
		if(menuButton != null)
		{
			menuButton.GetComponent<ButtonAnim>().SetMoveIn();
		}
		if(restartButton != null)
		{
			restartButton.GetComponent<ButtonAnim>().SetMoveIn();
		}
		if(shareButton != null)
		{
			shareButton.GetComponent<ButtonAnim>().SetMoveIn();
		}
		if(rateButton != null)
		{
			rateButton.GetComponent<ButtonAnim>().SetMoveIn();
		}
	}
	
	public void SetMoveOut()
	{
		if(closeButton != null)
		{
			closeButton.GetComponent<ButtonAnim>().SetMoveOut();
		}
		if(menuButton != null)
		{
			menuButton.GetComponent<ButtonAnim>().SetMoveOut();
		}
		if(restartButton != null)
		{
			restartButton.GetComponent<ButtonAnim>().SetMoveOut();
		}
		if(shareButton != null)
		{
			shareButton.GetComponent<ButtonAnim>().SetMoveOut();
		}
		if(rateButton != null)
		{
			rateButton.GetComponent<ButtonAnim>().SetMoveOut();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
