/*
 * Holds the strings for a list and, in Start, sizes the attached scroll view to their count.
 */
using RenbeVik.InfinityScrollView;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ListSample : MonoBehaviour
{
	public List<string> listString = new List<string>();

	public InfinityScrollView verticleScroll;
	// Start is called before the first frame update
	void Start()
	{
		// Setup receives only the count; each ItemSample reads its string from listString by
		// index.
		verticleScroll.Setup(listString.Count);
	}

	// Update is called once per frame
	void Update()
	{

	}
}
