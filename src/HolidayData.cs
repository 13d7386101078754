/*
 * Finds whether today falls in a holiday listed in the table and how many of its days remain. Each
 * row holds a month and a start day in the column for each year, plus a ContinueDay length.
 */
using System;
using System.Collections.Generic;

//节假日
public class HolidayData : NewIData
{
    public static HolidayData instance;

    private HolidayData ()
    {
        InitData ("NewData/HolidayData");

    }
    public static HolidayData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new HolidayData();
            }
            return instance;
        }
    }

    public void RefreshData ( )
    {
        InitData ("NewData/HolidayData");
    }

    //获得相对年份的节假日
    //key：年份   具体时间
    public string GetYearHolidayStr( int Id,string yearStr )
    {
        return GetProperty(yearStr,Id).ToString();
    }

    //连续天数
    public int GetContinueDay( int Id )
    {
        return int.Parse( GetProperty("ContinueDay",Id).ToString() );
    }

    /// <summary>
    /// Today by the game's clock (TimeServer). Returns the days left after today and counts only
    /// days in the start month; it returns -1
    /// when the year is outside the checked range or no row matches.
    /// </summary>
    public int GetChineseHoliday ()
    {
        System.DateTime dateTime = TimeServer.instance.Now;
        int year = dateTime.Year;
        int month = dateTime.Month;
        int day = dateTime.Day;
        if(year >= 2018 && year<= 2020)
        {
            for (int i = 1; i <=GetDataRow(); i++)
            {
                string yearStr = GetYearHolidayStr(i, "Y" + year);
                List<int> monthAndDay = ConvertTool.StringToAnyTypeList<int>(yearStr, '/');
                if (monthAndDay != null&&monthAndDay.Count==2)
                {

                        // Example: start day 1, ContinueDay 7, and today the 3rd of that month. 3
                        // lies in 1..7, so the result is 1+7-3-1 = 4; on the 7th it returns 0.
                        if (month == monthAndDay[0] && day >=monthAndDay[1] && day<= monthAndDay[1]+ GetContinueDay(i) - 1)
                        {
                        return monthAndDay[1] + GetContinueDay(i) - day - 1;

                        }
                }

            }
        }


        return -1;
    }
}
