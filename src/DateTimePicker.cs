/*
 * Opens the Android date picker dialog from Unity and hands the chosen date to a C# callback.
 * PickDate keeps the callback in static state and builds the dialog on the UI thread. The listener
 * proxy then stores the date as the next default and invokes the callback once.
 */
using UnityEngine;
using UnityEngine.Events;
using System;

public class DateTimePicker
{
	private static UnityAction<DateTime> m_callback;

	private class DateCallback : AndroidJavaProxy
	{
		public DateCallback() : base("android.app.DatePickerDialog$OnDateSetListener") {  
		}

		void onDateSet(AndroidJavaObject view, int year, int monthOfYear, int dayOfMonth)
		{
			// Android months count from 0, so 0 (January) becomes month 1 here; the dialog call
			// subtracts 1 to convert back.
			selectedDate = new DateTime(year, monthOfYear + 1, dayOfMonth);

			if (m_callback != null)
			{
				m_callback(selectedDate);
				m_callback = null;
			}
		}
	}

	private static DateTime selectedDate = DateTime.Now;

	public static void PickDate(UnityAction<DateTime> callback)
	{
		m_callback = callback;

		AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");

		activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
		{
			AndroidJavaObject dlg = new AndroidJavaObject("android.app.DatePickerDialog", activity, new DateCallback(), selectedDate.Year, selectedDate.Month - 1, selectedDate.Day);
			dlg.Call("show");
		}));
	}
}
