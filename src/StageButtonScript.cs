/*
 * Labels a stage button with its one-based number and tints its gear images: ShowGear whitens the
 * first n, ClearGear hides all.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StageButtonScript : MonoBehaviour
{
    public List<Image> gearList;

    public int num;
    public void Setup(int _num)
    {
        num = _num;
        GetComponentInChildren<Text>().text = (num+1).ToString();
    }

    /// <summary>
    /// n must not exceed gearList.Count.
    /// </summary>
    public void ShowGear(int n)
    {
        for(int i = 0; i < n; i++)
        {
            gearList[i].color = Color.white;
        }
    }

    public void ClearGear()
    {
        foreach (var gear in gearList)
        {
            gear.color = Color.clear;
        }
    }
}
