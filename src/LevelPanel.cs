/*
 * Shows a page of level buttons, twenty levels per page, and marks each as locked or open with its
 * star sprite from saved progress. The highest unlocked level is the saved Level key, which Start
 * raises to at least 1. Paging redraws the buttons, and picking an open one stores CurrentLevel
 * and loads the Game scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelPanel : MonoBehaviour
{

    int panelIndex = 0;
    public GameObject[] _itemList;
    public Sprite lockBg;
    public Sprite openBg;
    public Sprite[] starBg;
    public GameObject loading;
    public int maxPanelIndex;
    public Text pageText;

    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.GetInt("Level") == 0)
        {
            PlayerPrefs.SetInt("Level", 1);
        }
        LoadLevelInfo();

    }

    // Update is called once per frame
    void Update()
    {
        // Shown one-based: panelIndex 0 with maxPanelIndex 4 reads 1/5.
        pageText.text = (panelIndex + 1).ToString() + "/" + (maxPanelIndex + 1).ToString();
    }

    void LoadLevelInfo()
    {
        int maxLevel = PlayerPrefs.GetInt("Level");
        Debug.Log(maxLevel);
        for (int i = 0; i < _itemList.Length; i++)
        {
            // The level number is the button's position plus twenty for each earlier page. For
            // example, the third button (i = 2) on page index 1 is level 3 + 20 = 23, and it is
            // open only if Level is at least 23.
            if (maxLevel >= (i + 1 + panelIndex * 20))
            {
                _itemList[i].GetComponent<Image>().sprite = openBg;
                _itemList[i].transform.FindChild("Text").GetComponent<Text>().enabled = true;
                _itemList[i].transform.FindChild("Text").GetComponent<Text>().text = (i + 1 + panelIndex * 20).ToString();

                int numStar = PlayerPrefs.GetInt("Star" + (i + 1 + panelIndex * 20).ToString());
                
                if (numStar > 0)
                {
                    _itemList[i].transform.FindChild("Star").GetComponent<Image>().enabled = true;
                    _itemList[i].transform.FindChild("Star").GetComponent<Image>().sprite = starBg[numStar - 1];
                    //nếu numberStar = 1 thì lấy ảnh index = 0

                }
                else
                {
                    _itemList[i].transform.FindChild("Star").GetComponent<Image>().enabled = false;
                }
            }
            else
            {
                _itemList[i].GetComponent<Image>().sprite = lockBg;
                _itemList[i].transform.FindChild("Text").GetComponent<Text>().enabled = false;
                _itemList[i].transform.FindChild("Star").GetComponent<Image>().enabled = false;
            }
        }
    }

    public void NextPanel()
    {
        if (panelIndex < maxPanelIndex)
        {
            panelIndex++;
            LoadLevelInfo();

        }


    }

    public void PrePanel()
    {
        if (panelIndex > 0)
        {
            panelIndex--;
            LoadLevelInfo();

        }

    }

    public void LoadLevel(int _index)
    {
        // Treats _index as the one-based level on the current page, matching the label i + 1. So
        // _index 5 on page index 2 starts level 45 if Level is at least 45; a higher level is
        // ignored.
        if (_index + panelIndex * 20 <= PlayerPrefs.GetInt("Level"))
        {
            PlayerPrefs.SetInt("CurrentLevel", _index + panelIndex * 20);

            loading.SetActive(true);

            Application.LoadLevel("Game");
        }


    }
}
