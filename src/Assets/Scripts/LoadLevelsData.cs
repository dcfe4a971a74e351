/*
 * Colours level-select buttons green for completed levels. Start walks every scene in the build
 * settings and reduces each scene's path to its file name. When PlayerPrefs holds 1 under that
 * name, it colours whichever of the four buttons has the same GameObject name.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadLevelsData : MonoBehaviour
{
    public Button level1;
    public Button level2;
    public Button level3;
    public Button level4;

    // Start is called before the first frame update
    void Start()
    {
        int n = SceneManager.sceneCountInBuildSettings;
        for (int i = 0; i < n; i++){
            var fileName = Path.GetFileNameWithoutExtension(SceneUtility.GetScenePathByBuildIndex(i));
            // Scene names double as PlayerPrefs keys, the same keys SaveData writes with 1 when a
            // level is finished.
            int value = PlayerPrefs.GetInt(fileName);
            Debug.Log(value);
            if (value==1)
            {
                if (level1.name == fileName){
                    level1.GetComponent<Image>().color = Color.green;
                }
                if (level2.name == fileName){
                    level2.GetComponent<Image>().color = Color.green;
                }
                if (level3.name == fileName){
                    level3.GetComponent<Image>().color = Color.green;
                }
                if (level4.name == fileName){
                    level4.GetComponent<Image>().color = Color.green;
                }
            }
        }
    }
}
