/*
 * Shows a character preview with one active object from each of the mask, body and pants lists,
 * using indices loaded from PlayerPrefs in Awake. Next and Prev move an index and stop at the ends
 * of the list without wrapping. Randomize picks all three indices. Nothing is stored until
 * SaveGarderobe writes the indices back.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
 
public class GarderobeUI : MonoBehaviour {
	int currentMask;
	int currentBody;
	int currentPants;
 
	[SerializeField] Text nickName;
 
	[SerializeField] List<GameObject> masks = new List<GameObject>();
	[SerializeField] List<GameObject> bodys = new List<GameObject>();
	[SerializeField] List<GameObject> pants = new List<GameObject>();
 
	void Awake()
	{
		// A missing key reads as 0, so a new player starts on the first entry of each list.
		currentMask = PlayerPrefs.GetInt("G_Mask");
		currentBody = PlayerPrefs.GetInt("G_Body");
		currentPants = PlayerPrefs.GetInt("G_Pant");
		nickName.text = PlayerPrefs.GetString("Nickname");
 
		UpdateUI();
	}
 
	public void NextMask()
	{
		currentMask += 1;
		// With 3 masks, pressing Next at index 2 leaves it at 2.
		if(currentMask >= masks.Count)
			currentMask = masks.Count - 1;
		UpdateUI();
	}
	public void PrevMask()
	{
		currentMask -= 1;
		if(currentMask < 0)
			currentMask = 0;
 
		UpdateUI();
	}
 
	public void NextBody()
	{
		currentBody += 1;
		if(currentBody >= bodys.Count)
			currentBody = bodys.Count - 1;
		UpdateUI();
	}
	public void PrevBody()
	{
		currentBody -= 1;
		if(currentBody < 0)
			currentBody = 0;
		UpdateUI();
	}
 
	public void NextPants()
	{
		currentPants += 1;
		if(currentPants >= pants.Count)
			currentPants = pants.Count - 1;
		UpdateUI();
	}
	public void PrevPants()
	{
		currentPants -= 1;
		if(currentPants < 0)
			currentPants = 0;
		UpdateUI();
	}
 
	void UpdateUI()
	{
		// Every object is hidden first, so exactly one per list is active afterwards; each list
		// must be non-empty and its index in range, or the lookups below throw.
		foreach(GameObject go in masks)
		{
			go.SetActive(false);
		}
		foreach(GameObject go in bodys)
		{
			go.SetActive(false);
		}
		foreach(GameObject go in pants)
		{
			go.SetActive(false);
		}
 
		masks[currentMask].SetActive(true);
		bodys[currentBody].SetActive(true);
		pants[currentPants].SetActive(true);
	}
 
	public void SaveGarderobe()
	{
		PlayerPrefs.SetInt("G_Mask", currentMask);
		PlayerPrefs.SetInt("G_Body", currentBody);
		PlayerPrefs.SetInt("G_Pant", currentPants);
	}
 
	public void Randomize()
	{
		// The upper bound is exclusive, so each pick is a valid index from 0 to Count-1.
		currentMask = Random.Range(0, masks.Count);
		currentBody = Random.Range(0, bodys.Count);
		currentPants = Random.Range(0, pants.Count);
 
		UpdateUI();
	}
}
