/*
 * Unlocks level-select buttons from saved progress. Awake first disables every button in both
 * lists, then enables them from the first child up to the saved count.
 */
using UnityEngine;
using UnityEngine.UI;
 
public class Levels : MonoBehaviour {
    [SerializeField] GameObject levelsContent;
    [SerializeField] GameObject halloweenLevels;

    void Awake()
    {
        CloseLevels();
        LoadLevels();
    }

    public void LoadLevels()
    {
        // The stored count excludes the first level, so a value of 2 enables children 0, 1 and 2;
        // with no key only the first opens. The value must stay below the child count, or GetChild
        // throws.
        int openedLevels = PlayerPrefs.GetInt("OpenedLevels");

        for (int i = 0; i < openedLevels + 1; i++)
        {
            Transform child = levelsContent.transform.GetChild(i);
            child.GetComponent<Button>().interactable = true;
        }

        // The second list uses its own key, HOpenedLevels, in the same way.
        int hOpenedLevels = PlayerPrefs.GetInt("HOpenedLevels");

        for (int i = 0; i < hOpenedLevels + 1; i++)
        {
            Transform child = halloweenLevels.transform.GetChild(i);
            child.GetComponent<Button>().interactable = true;
        }
    }

    public void CloseLevels()
    {
        int count = levelsContent.transform.childCount;
        for(int i = 0; i < count; i++)
        {
            Transform child = levelsContent.transform.GetChild(i);
            child.GetComponent<Button>().interactable = false;
        }

        count = halloweenLevels.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            Transform child = halloweenLevels.transform.GetChild(i);
            child.GetComponent<Button>().interactable = false;
        }
    }
}
