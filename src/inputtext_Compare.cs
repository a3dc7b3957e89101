/*
 * Keeps crush names unique: when editing of the field ends, its parent is moved to the end of
 * CrushGeneration.saveGameObjects and its text is compared with each other entry's first-child
 * input field; a non-empty match shows a message and clears this field.
 */
using UnityEngine;

public class inputtext_Compare : MonoBehaviour {
    public static inputtext_Compare instance;
    // Use this for initialization
    void Start()
    {
        instance = this;

        transform.GetComponent<UnityEngine.UI.InputField>().onEndEdit.AddListener(delegate { LockInput(); });

    }
    public void LockInput()
    {



        CrushGeneration.instance.saveGameObjects.Remove(transform.parent.gameObject);
        CrushGeneration.instance.saveGameObjects.Add(transform.parent.gameObject);
        // Count-1 skips the entry just moved to the end; for [A, B, C], editing B gives [A, C, B],
        // and A and C are checked.
        for (int i = 0; i < CrushGeneration.instance.saveGameObjects.Count-1; i++)
        {
            if (!CrushGeneration.instance.saveGameObjects[i].transform.GetChild(0).GetComponent<UnityEngine.UI.InputField>().text.Equals(string.Empty))
            {
                // string.Equals compares ordinally, so names that differ only in case are allowed.
                if (CrushGeneration.instance.saveGameObjects[i].transform.GetChild(0).GetComponent<UnityEngine.UI.InputField>().text.Equals(transform.GetComponent<UnityEngine.UI.InputField>().text))
                {
                    CrushGeneration.instance.MsgPanel.SetActive(true);
                    CrushGeneration.instance.Dialogetext.text = "Your Crushs' names should be different";
                    transform.GetComponent<UnityEngine.UI.InputField>().text = string.Empty;
                }
            }
            
        }

      
    }
}
