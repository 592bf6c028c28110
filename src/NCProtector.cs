/*
 * On start, quits the application once the current local time is later than midnight of the
 * configured year, month and day.
 */
using System;
using UnityEngine;

public class NCProtector : MonoBehaviour
{
    public int year;
    public int month;
    public int day;
    void Start()
    {
        DateTime nowTime = DateTime.Now;
        DateTime playTime = new DateTime(this.year, this.month, this.day);
        if (nowTime > playTime)
        {
            Application.Quit();
        }
    }
}
