/*
 * Implements a dropdown. Either of two buttons toggles the item list and its scrollbar, AddItem
 * spawns a row under the container, and clicking a row records it and closes the list. Names and
 * spawned rows are kept in two parallel lists whose indices must stay aligned; AddItem appends to
 * both and RemoveItem removes from both at the same index.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIComboBox : MonoBehaviour {

	public Button menuButton;
	public Button menuButton2;
	public Transform container;
	public GameObject itemPrefab;
	public Scrollbar scrollBar;
	public Mask scrollMask;

	int selectedItemIndex = 0;
	string selectedItemName = string.Empty;
	List<string> items = new List<string>();
	List<GameObject> itemPrefabs = new List<GameObject>();

	void OnEnable()
	{
		menuButton.onClick.AddListener(() => {OnMenuButtonClicked();});
		menuButton2.onClick.AddListener(() => {OnMenuButtonClicked();});
	}

	void OnDisable()
	{
		menuButton.onClick.RemoveAllListeners();
		menuButton2.onClick.RemoveAllListeners();
	}

	public void OnMenuButtonClicked()
	{
		// The mask graphic shows while the list is open and hides when it closes.
		scrollMask.showMaskGraphic = !container.gameObject.activeSelf;
		container.gameObject.SetActive(!container.gameObject.activeSelf);
		scrollBar.gameObject.SetActive(!scrollBar.gameObject.activeSelf);
	}

	void Start () 
	{
	
	}

	public void SetSelectedItem(string name)
	{
		// Unknown names are ignored; with duplicate names, the first match is selected.
		if(items.Contains(name))
		{
			selectedItemName = name;
			selectedItemIndex = items.IndexOf(name);
			menuButton.transform.FindChild("Text").GetComponent<Text>().text = selectedItemName;
		}
	}

	public string GetSelectedItemName()
	{
		return selectedItemName;
	}

	public int GetSelectedItemIndex()
	{
		return selectedItemIndex;
	}

	public void AddItem(string name)
	{
		GameObject newItem = (GameObject)Instantiate(itemPrefab);
		newItem.transform.FindChild("Text").GetComponent<Text>().text = name;
		newItem.transform.parent = container;
		newItem.transform.localScale = Vector3.one;
		newItem.GetComponent<Button>().onClick.AddListener(() => {OnItemClick(newItem);});

		items.Add(name);
		itemPrefabs.Add(newItem);
	}

	public void RemoveItem(string itemName)
	{
		if(items.Contains(itemName))
		{
			int index = items.IndexOf(itemName);
			GameObject go = itemPrefabs[index];
			itemPrefabs.RemoveAt(index);
			items.RemoveAt(index);
			Destroy(go);
		}
	}

	public void OnItemClick(GameObject b)
	{
		selectedItemName = b.GetComponentInChildren<Text>().text;
		// The index comes from the clicked object itself, so rows with the same name still report
		// their own position.
		selectedItemIndex = itemPrefabs.IndexOf(b);
		scrollMask.showMaskGraphic = false;
		container.gameObject.SetActive(false);
		scrollBar.gameObject.SetActive(false);
		menuButton.GetComponentInChildren<Text>().text = selectedItemName;
	}
}
