/*
 * Splits the span between two DateTime values into whole years, months and days plus a remainder
 * under one day, then renders it as text chosen by a format code. CompareDates runs
 * CalcDifference, which fills the shared counter and TimeSpan fields, and then CreateFormatString,
 * which reads them, so the two must run in that order. Results live in instance fields, so
 * concurrent calls on one object share them.
 */
using System;
using DALRINOR.Common.Utils;

namespace VELVATEC.Roadsoft.Core
{
	public class AgeCalc
    {	
		int _Years;
		int _Months;
		int _Days;
        TimeSpan _Difference;

		string _DateDifference;
		
		/// <summary>
		/// An unknown or null format code falls to the default "Y - M - D" form.
		/// </summary>
		public string CompareDates(DateTime olderdate, DateTime newerdate, string formatToReturn)
		{
			CalcDifference(olderdate, newerdate);
			CreateFormatString(formatToReturn);
		
			return _DateDifference;
		}
		
		/// <summary>
		/// Walks copies of both dates backwards: both first move back together until the newer one
		/// leaves its month, then whole years are stepped off, then days are counted and rolled
		/// into months at each month boundary. Example: older 2010-01-10 and newer 2020-03-15 give
		/// 10 years, 2 months, 5 days.
		/// </summary>
		void CalcDifference(DateTime olderdate, DateTime newerdate)
		{		
			try
			{
				_Years = 0;  
				_Months = 0;  
				_Days = 0;  

								
				DateTime tmpolderdate = olderdate;  
				DateTime tmpnewerdate = newerdate;  

				// Moving both dates by the same number of days keeps their gap and leaves the
				// newer one on the last day of the previous month: 2020-03-15 becomes 2020-02-29
				// and 2010-01-10 becomes 2009-12-26.
				int tmpmonth = tmpnewerdate.Month;  
				while (tmpmonth == tmpnewerdate.Month)  
				{  	
					tmpolderdate = tmpolderdate.AddDays(-1);  
					tmpnewerdate = tmpnewerdate.AddDays(-1);  
				}  
				
				// Stops only after stepping past the older date, so it counts one year too many;
				// the next two lines undo that step, leaving 2010-02-28 and 10 years in the
				// example.
				while (tmpnewerdate.CompareTo(tmpolderdate) >= 0)  
				{  
					_Years++;  
					tmpnewerdate = tmpnewerdate.AddYears(-1);  
				}  
				tmpnewerdate = tmpnewerdate.AddYears(1);  
				_Years--;  
				
				tmpmonth = tmpnewerdate.Month;  
				// A month boundary crossed while still not past the older date adds a month and
				// restarts _Days; from 2010-02-28 this passes into January and December (2
				// months), then counts down to 12-26.
				while (tmpnewerdate.CompareTo(tmpolderdate) >= 0)  
				{  	
					_Days++;  
					tmpnewerdate = tmpnewerdate.AddDays(-1);  
					
					if (tmpnewerdate.CompareTo(tmpolderdate) >= 0 && tmpmonth != tmpnewerdate.Month)  
					{  
						_Months++;  _Days = 0;  
						tmpmonth = tmpnewerdate.Month;  
					}  
				}  

				// The loop ends one day before the older date, so one day goes back on both the
				// date and the count, giving 5 days in the example.
				tmpnewerdate = tmpnewerdate.AddDays(1);  
				_Days--;  
				
				// The newer date is now at or after the older one by less than a day, so this span
				// holds only the leftover hours, minutes, seconds and milliseconds.
				_Difference = tmpnewerdate.Subtract(tmpolderdate);  
				
				_DateDifference = "Date Difference:  " + _Years.ToString() + " years, " + _Months.ToString() + " months, " + _Days.ToString() + " days, " + _Difference.Hours.ToString() + " hours, " + _Difference.Minutes.ToString() + " minutes, " + _Difference.Seconds.ToString() + " seconds, " + _Difference.Milliseconds.ToString() + " milliseconds";  

			}	
			catch(Exception ex)	
			{
				// The error is shown and not rethrown; CompareDates still formats from whatever
				// the fields hold by then.
				CommonUtils.DisplayException(ex);
			}
		}	
		
		/// <summary>
		/// Every branch, default included, assigns _DateDifference, so the returned text always
		/// comes from this switch.
		/// </summary>
		void CreateFormatString(string formatToReturn)
		{
            switch(formatToReturn) 
			{
				case "YM": 
                    _DateDifference = _Years.ToString() + " - " + _Months.ToString();				
                    break;
                
				case "Yu": 
					_DateDifference = _Years.ToString() + " years";
					break;                                       
					
				case "YMD": 
					_DateDifference = _Years.ToString() + " - " + _Months.ToString() + " - " + _Days.ToString();
					break;
                
				case "YMu": 
					_DateDifference = _Years.ToString() + " years - " + _Months.ToString() + " months";
					break;
					
				case "Y": 
					_DateDifference = _Years.ToString();
					break;

				case "YMDHMS": 
					_DateDifference = _Years.ToString() + " - " + _Months.ToString() + " - " + _Days.ToString() +  "   " + _Difference.Hours.ToString() + ":" + _Difference.Minutes.ToString() + ":" + _Difference.Seconds.ToString();
					break;

				case "YMDHMSM": 
					_DateDifference = _Years.ToString() + " - " + _Months.ToString() + " - " + _Days.ToString() +  "   " + _Difference.Hours.ToString() + ":" + _Difference.Minutes.ToString() + ":" + _Difference.Seconds.ToString() + ":" + _Difference.Milliseconds.ToString();
					break;
				
				case "YMDu":
					_DateDifference = _Years.ToString() + " years - " + _Months.ToString() + " months - " + _Days.ToString() + " days";
					break;
			
				case "decimal_2":
                    //calculate the year.decimalpart value here
                    {
                        const int NOT_LEAP_YEAR = 365;
                        ushort daysLessMonth = 0;
                        float daysAsDecimalPart;

                        // Sets daysLessMonth to the day count of the first _Months months of a
                        // 365-day year (1 gives 31, 2 gives 59, 11 gives 334); 0 months leaves it
                        // 0.
                        switch (_Months)
                        {
                            case 1:
                                daysLessMonth = (NOT_LEAP_YEAR - 334);
                                break;

                            case 2:
                                daysLessMonth = (NOT_LEAP_YEAR - 306);
                                break;

                            case 3:
                                daysLessMonth = (NOT_LEAP_YEAR - 275);
                                break;

                            case 4:
                                daysLessMonth = (NOT_LEAP_YEAR - 245);
                                break;

                            case 5:
                                daysLessMonth = (NOT_LEAP_YEAR - 214);
                                break;

                            case 6:
                                daysLessMonth = (NOT_LEAP_YEAR - 184);
                                break;

                            case 7:
                                daysLessMonth = (NOT_LEAP_YEAR - 153);
                                break;

                            case 8:
                                daysLessMonth = (NOT_LEAP_YEAR - 122);
                                break;

                            case 9:
                                daysLessMonth = (NOT_LEAP_YEAR - 92);
                                break;

                            case 10:
                                daysLessMonth = (NOT_LEAP_YEAR - 61);
                                break;

                            case 11:
                                daysLessMonth = (NOT_LEAP_YEAR - 31);
                                break;

                            case 12:
                                daysLessMonth = (NOT_LEAP_YEAR - 0);
                                break;
                        }

                        // Example: 10 years, 2 months, 5 days gives (3650 + 59 + 5) / 365 =
                        // 10.175..., shown as "10.18 years".
                        daysAsDecimalPart = ((float)((_Years * NOT_LEAP_YEAR) + daysLessMonth + _Days) / NOT_LEAP_YEAR);
                        _DateDifference = (Math.Round(daysAsDecimalPart, 2)).ToString() + " years";
                    }

                    break;

			    default: 
                    _DateDifference = _Years.ToString() + " - " + _Months.ToString() + " - " + _Days.ToString();
                    break;
			}
		}
    }	
}
