// Stand-in for the social sign-in plug-in (SPFacebook), not rebuilt: no network is reached. Login
// signs in at once, Post writes the post as a line, and each raises the event the service would;
// its dialog takes the focus while it is up.
using System;
using UnityEngine;

public class FBResult
{
	public readonly string Text;

	public FBResult(string text)
	{
		Text = text;
	}
}

public class SPFacebook : MonoBehaviour
{
	static SPFacebook current;

	public event Action OnInitCompleteAction;
	public event Action<bool> OnFocusChangedAction;
	public event Action<FBResult> OnAuthCompleteAction;
	public event Action<FBResult> OnPostingCompleteAction;

	public bool IsLoggedIn { get; private set; }

	/// <summary>One object per loaded scene, made on first use.</summary>
	public static SPFacebook instance
	{
		get
		{
			if (current == null || current.destroyed)
			{
				current = new GameObject("SPFacebook").AddComponent<SPFacebook>();
			}
			return current;
		}
	}

	public void Init()
	{
		if (OnInitCompleteAction != null) OnInitCompleteAction();
	}

	public void Login(string scopes)
	{
		Dialog(delegate
		{
			IsLoggedIn = true;
			Console.WriteLine("social signed in (" + scopes + ")");
		});
		if (OnAuthCompleteAction != null) OnAuthCompleteAction(new FBResult("signed in"));
	}

	public void Logout()
	{
		IsLoggedIn = false;
	}

	public void Post(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture)
	{
		Dialog(delegate
		{
			Console.WriteLine("social post: " + linkName + " | " + linkCaption + " | " + linkDescription + " | " + link);
		});
		if (OnPostingCompleteAction != null) OnPostingCompleteAction(new FBResult("posted"));
	}

	void Dialog(Action action)
	{
		if (OnFocusChangedAction != null) OnFocusChangedAction(false);
		action();
		if (OnFocusChangedAction != null) OnFocusChangedAction(true);
	}
}
