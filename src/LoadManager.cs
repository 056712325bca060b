/*
 * Declares the LoadState stages and LoadEvent, a coroutine-returning load handler.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public enum LoadState
{
	None,
	Loading,
	Loaded,
	NeedDestroy,
}


public delegate IEnumerator LoadEvent(SExcuteLoad el);
