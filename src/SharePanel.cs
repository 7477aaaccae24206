/*
 * Yes/no prompt panel: No hides it and Yes quits the application. ShowPanelAndMore shows the panel
 * with both buttons hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class SharePanel : PanelBase<SharePanel>
{
	public Button btnYes;
	public Button btnNo;
	static RegisterNull cr;

	public override void Awake()
	{
		base.Awake();
		RegisterBtn(btnNo, HidePanel);
		RegisterBtn(btnYes, Application.Quit);
	}
	public void ShowPanelAndMore()
	{

		ShowPanel();
		// Must come after ShowPanel, which turns the buttons back on.
		HideYesNo();
	}
	public void ShowPanel()
	{
		UIGameObject.SetActive(true);
		ShowYesNo();
	}
	public void ShowYesNo()
	{
		btnYes.gameObject.SetActive(true);
		btnNo.gameObject.SetActive(true);
	}
	public void HideYesNo()
	{
		btnYes.gameObject.SetActive(false);
		btnNo.gameObject.SetActive(false);
	}
	public void HidePanel()
	{
		UIGameObject.SetActive(false);
	}
}
