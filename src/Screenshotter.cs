/*
 * Saves screenshots to the desktop with a flash effect. Pressing Capture, only while the flash
 * light is dark, starts HideLast, which hides the previous message and a frame later lets
 * TakeTheShot name and save the image, write the path into screenshotText and start Flashbulb.
 * Flashbulb sets the shared myIntensity to 8, and Update then fades the light back to zero.
 */
using UnityEngine;
using System.Collections;
using System; //for the date!
using System.IO; //for the exists
using UnityEngine.UI;

public class Screenshotter : MonoBehaviour {

	int scaleFactor;
	int currentShot;

	float myIntensity;


	public Light flashBulb;
	public AudioSource bulbSound;
	public float bulbTime;

	public GameObject screenshotText;
	string textToWrite;

	void Screenshot () {
		StartCoroutine (HideLast ());
	}

	void TakeTheShot() {

		string filePath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

		DateTime dt = DateTime.Now;
		int year = dt.Year;
		int month = dt.Month;
		int day = dt.Day;
		int hour = dt.Hour;
		int minute = dt.Minute;
		int second = dt.Second;

		//12.56 PM
		string theM;
		// Converts 24-hour time to 12-hour: 0 becomes 12 AM, 12 stays 12 PM, and 13 becomes 1 PM,
		// padded to 01 below.
		if (hour == 0) {
			hour = 12;
			theM = "AM";
		} else if (hour > 12) {
			hour -= 12;
			theM = "PM";
		} else if (hour == 12) {
			theM = "PM";
		} else {
			theM = "AM";
		}

		string strYear = year.ToString ();
		string strMonth = month.ToString ();
		string strDay = day.ToString ();
		string strHour = hour.ToString ();
		string strMinute = minute.ToString ();
		string strSecond = second.ToString ();



		//I want to fille up my number values with zeros if they are less than 2 characters
		if (strMonth.Length == 1) {
			strMonth = "0" + strMonth;
		}
		if (strDay.Length == 1) {
			strDay = "0" + strDay;
		}
		if (strHour.Length == 1) {
			strHour = "0" + strHour;
		}
		if (strMinute.Length == 1) {
			strMinute = "0" + strMinute;
		}
		if (strSecond.Length == 1) {
			strSecond = "0" + strSecond;
		}

		string theDate = strYear + "-" + strMonth + "-" + strDay + " at " + strHour + "." + strMinute + "." + strSecond + " " + theM;

		if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor) {
			// The index after the timestamp is raised past any existing file with the same name.
			while(File.Exists(filePath + "\\HotelParadiseScreenshot " + theDate + " " + currentShot.ToString() + ".png")){
				currentShot++;
			}
			Application.CaptureScreenshot(filePath + "\\HotelParadiseScreenshot " + theDate + " " + currentShot.ToString() + ".png", scaleFactor);
			textToWrite = "Screenshot saved to: " + filePath + "\\HotelParadiseScreenshot " + theDate + " " + currentShot.ToString() + ".png";
		}	else if (Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor) {
			while(File.Exists(filePath + "/HotelParadiseScreenshot " + theDate + " " + currentShot.ToString() + ".png")){
				currentShot++;
			}
			Application.CaptureScreenshot(filePath + "/HotelParadiseScreenshot " + theDate + " " + currentShot.ToString() + ".png", scaleFactor);
			textToWrite = "Screenshot saved to: " + filePath + "/HotelParadiseScreenshot " + theDate + " " + currentShot.ToString() + ".png";
		} else {
			textToWrite = "Screenshot error!";
		}

		ShowThis ();

		StartCoroutine (Flashbulb());
		// Reset so the next capture searches from 0 again.
		currentShot = 0;
	}

	IEnumerator HideLast() {
		screenshotText.GetComponent<constantlyFadingAlt> ().MakeInvisible ();
		// The one-frame wait puts the capture in a later frame than the MakeInvisible call.
		yield return 0;
		TakeTheShot ();
	}

	void ShowThis() {
		screenshotText.GetComponent<Text> ().text = textToWrite;
		screenshotText.GetComponent<constantlyFadingAlt>().MakeVisible();
	}

	IEnumerator Flashbulb() {
		yield return 0;

		myIntensity = 8;
		bulbSound.PlayOneShot (bulbSound.clip, 1f);
	}

	void Update () {
		if (myIntensity <= 0) {
			if (Input.GetButtonDown ("Capture")) {
				Screenshot ();
			}
		}

		if (myIntensity > 0) {
			// Drops 8 units per bulbTime seconds: with bulbTime 0.5 that is 16 per second, so the
			// flash fades in half a second.
			myIntensity -= ((1/bulbTime)*8) * Time.deltaTime;
			flashBulb.intensity = myIntensity;
		}
	}
}
