/*
 * Confirmation dialog wired by child name in Awake. Sure resets the archive in SaveLoad and then
 * TopBar, and closes the dialog; Close only destroys the dialog object.
 */
using System;
using UnityEngine;

public class ResetTheArchiveManger : MonoBehaviour
{
	private UIButton Close;
	private UIButton Sure;
	private void Awake()
	{
		this.Sure = base.transform.Find("Sure").GetComponent<UIButton>();
		this.Sure.onClick.Add(new EventDelegate(this, "OnSureClick"));
		this.Close = base.transform.Find("Close").GetComponent<UIButton>();
		this.Close.onClick.Add(new EventDelegate(this, "OnClose"));
	}
	private void OnClose()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
	private void OnSureClick()
	{
		SaveLoad._instance.OnResetTheArchive();
		TopBar._instance.OnResetTheArchive();
		this.OnClose();
	}
}
