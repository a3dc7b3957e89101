/*
 * Opens the result panel and fills SpinTextField slots with the Crushnamefield texts in random
 * order, each source used once. Start must run before CrushTestBtn so that both lists exist.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class CrushNameAdd : MonoBehaviour
{
    public static CrushNameAdd instance;
    public GameObject ResultPanel;

    public Text[] Crushnamefield;
    public Text[] SpinTextField;

    public InputField Yourname;

    List<int> uniqueNumbers;
    List<int> finishedList;
    public int Length = 7;

    // Use this for initialization
    void Start()
    {
        if (instance == null)
        {
            instance = this;
        }

        uniqueNumbers = new List<int>();

        finishedList = new List<int>();


    }

    // Update is called once per frame
    void Update()
    {

    }
    public void CrushTestBtn()
    {
        ResultPanel.SetActive(true);
        GenerateRandomList();
    }
    public void GenerateRandomList()
    {

        // Builds the indices 0 to Length, which is 8 values for Length 7, so both text arrays need
        // at least Length + 1 entries.
        for (int i = 0; i < Length + 1; i++)
        {
            uniqueNumbers.Add(i);
        }

        for (int i = 0; i < Length + 1; i++)
        {
            // Draws from the indices that remain; removing the index afterwards stops it from
            // being picked twice.
            int n = uniqueNumbers[UnityEngine.Random.Range(0, uniqueNumbers.Count)];
            finishedList.Add(n);
            for (int j = 0; j < Crushnamefield.Length; j++)
            {
                SpinTextField[i].text = Crushnamefield[n].text;
            }
            uniqueNumbers.Remove(n);
        }
    }
}
