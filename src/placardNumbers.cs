/*
 * Builds a numeric placard from prefabs. Awake finds the placard's child parts and fills two
 * character lists, and SetNumbers turns numString into one instantiated prefab per character.
 * Characters are laid out step by step toward -x, and the whole row is then shifted so it is
 * centred on the Numbers object. Strings longer than six characters widen the middle base and trim
 * and push the end pieces apart. Rarely, a second font is chosen, which changes the character
 * scale, the spacing and the Numbers object's scale. Awake must run before SetNumbers, which reads
 * the lists and child references it sets.
 */
using UnityEngine;
using System.Collections.Generic;

public class placardNumbers : MonoBehaviour {

    public GameObject fabArrowL;
    private GameObject numberObject;
    private GameObject baseLeft;
    private GameObject baseRight;
    private GameObject baseMiddle;
    public GameObject fabArrowR;
    private GameObject trimLeft;
    private GameObject trimRight;
    private GameObject trimMiddle;

    public GameObject fabZero;
    public GameObject fabOne;
    public GameObject fabTwo;
    public GameObject fabThree;
    public GameObject fabFour;
    public GameObject fabFive;
    public GameObject fabSix;
    public GameObject fabSeven;
    public GameObject fabEight;
    public GameObject fabNine;
    public GameObject fabDash;

    public GameObject fabComicArrowL; //comic version of each char
    public GameObject fabComicArrowR;
    public GameObject fabComicZero;
    public GameObject fabComicOne;
    public GameObject fabComicTwo;
    public GameObject fabComicThree;
    public GameObject fabComicFour;
    public GameObject fabComicFive;
    public GameObject fabComicSix;
    public GameObject fabComicSeven;
    public GameObject fabComicEight;
    public GameObject fabComicNine;
    public GameObject fabComicDash;



    public string numString;
    public float spacing;
    /// <summary>
    /// Running offset for the next character. SetNumbers never resets it, so each call starts from
    /// where the previous call left it.
    /// </summary>
    public Vector3 myVector = new Vector3(0f,0f,0f);
    public Vector3 myEuler = new Vector3(0f,0f,0f);
    public Vector3 defaultNumScale = new Vector3(1f, 0.75f, 1f);

    /// <summary>
    /// Both lists share one index order: 0 and 1 are the arrows, 2 to 11 the digits 0 to 9, and 12
    /// the dash. SetNumbers depends on this order.
    /// </summary>
    private List<GameObject> gloucFont = new List<GameObject>(); //List containing the characters we can use
    private List<GameObject> comicFont = new List<GameObject>(); //ditto for comic sans font
    /// <summary>
    /// Holds a reference to one of the two lists, not a copy, so the == checks in SetNumbers
    /// compare list identity.
    /// </summary>
    private List<GameObject> activeFont = new List<GameObject>(); //list which contains the currently used font


    
    void Awake () {

        // Transform.Find with a plain name searches direct children only. Each of these children
        // must exist, or .gameObject throws.
        numberObject = transform.Find("Numbers").gameObject;
        baseLeft = transform.Find("BaseLeft").gameObject;
        baseRight = transform.Find("BaseRight").gameObject;
        baseMiddle = transform.Find("BaseMiddle").gameObject;
        trimLeft = transform.Find("TrimLeft").gameObject;
        trimRight = transform.Find("TrimRight").gameObject;
        trimMiddle = transform.Find("TrimMiddle").gameObject;

       

        gloucFont.Add(fabArrowL);
        gloucFont.Add(fabArrowR);
        gloucFont.Add(fabZero);
        gloucFont.Add(fabOne);
        gloucFont.Add(fabTwo);
        gloucFont.Add(fabThree);
        gloucFont.Add(fabFour);
        gloucFont.Add(fabFive);
        gloucFont.Add(fabSix);
        gloucFont.Add(fabSeven);
        gloucFont.Add(fabEight);
        gloucFont.Add(fabNine);
        gloucFont.Add(fabDash);

        comicFont.Add(fabComicArrowL);
        comicFont.Add(fabComicArrowR);
        comicFont.Add(fabComicZero);
        comicFont.Add(fabComicOne);
        comicFont.Add(fabComicTwo);
        comicFont.Add(fabComicThree);
        comicFont.Add(fabComicFour);
        comicFont.Add(fabComicFive);
        comicFont.Add(fabComicSix);
        comicFont.Add(fabComicSeven);
        comicFont.Add(fabComicEight);
        comicFont.Add(fabComicNine);
        comicFont.Add(fabComicDash);
    }

	void Start () {
      

   
    }
    public void SetNumbers()
    {
        // The int overload of Random.Range excludes its upper bound, so only a roll of 0 picks the
        // comic font: a one in a thousand chance.
        if (Random.Range(0, 1000) < 1)
        {
            activeFont = comicFont;
        }
        else
        {
            activeFont = gloucFont;
        }

        GameObject fabChar;
        // Digit d maps to index d + 2. For example, '7' selects activeFont[9].
        for (int i = 0; i < numString.Length; i++)
        {
            if (numString[i].ToString() == "<")
            {
                fabChar = activeFont[0];
            }
            else if (numString[i].ToString() == ">")
            {
                fabChar = activeFont[1];

            }
            else if (numString[i].ToString() == "0")
            {
                fabChar = activeFont[2];

            }
            else if (numString[i].ToString() == "1")
            {
                fabChar = activeFont[3];

            }
            else if (numString[i].ToString() == "2")
            {
                fabChar = activeFont[4];

            }
            else if (numString[i].ToString() == "3")
            {
                fabChar = activeFont[5];

            }
            else if (numString[i].ToString() == "4")
            {
                fabChar = activeFont[6];

            }
            else if (numString[i].ToString() == "5")
            {
                fabChar = activeFont[7];

            }
            else if (numString[i].ToString() == "6")
            {
                fabChar = activeFont[8];

            }
            else if (numString[i].ToString() == "7")
            {
                fabChar = activeFont[9];

            }
            else if (numString[i].ToString() == "8")
            {
                fabChar = activeFont[10];

            }
            else if (numString[i].ToString() == "9")
            {
                fabChar = activeFont[11];

            }
            else if (numString[i].ToString() == "-")
            {
                fabChar = activeFont[12];

            }
            else
            {
                // Unrecognised characters fall back to the first font's dash prefab, whichever
                // font is active.
                fabChar = fabDash;
                Debug.Log("Invalid Character!");
            }

            
            GameObject number = Instantiate(fabChar) as GameObject;
            number.transform.parent = numberObject.transform;
            // Each character is placed at the current myVector offset, which then moves one
            // spacing further toward -x.
            number.transform.localPosition = numberObject.transform.localPosition + myVector;

            // Copies the Numbers object's world rotation and tilts it by -90 degrees about x, for
            // every character.
            myEuler = numberObject.transform.eulerAngles;
            myEuler.x += -90f;
            number.transform.eulerAngles = myEuler;


            if (activeFont == gloucFont)
            {
                number.transform.localScale = new Vector3(1f, 0.75f, 1f);
            }
            else if (activeFont == comicFont)
            {
                number.transform.localScale = new Vector3(0.75f, 0.75f, 1f);
                // Spacing is set before the decrement below, so in comic mode every step uses
                // 0.11, and the stretch code later sees 0.11 too.
                spacing = 0.11f;
            }
            


            myVector.x -= spacing;
           
            
        }

        // Undoes the last decrement, so myVector.x equals -(n-1)*spacing, the last character's
        // offset. Shifting by half of that centres the row. With three characters at spacing 0.1,
        // the offsets are 0, -0.1 and -0.2, myVector.x ends at -0.2, and each character moves +0.1
        // to give 0.1, 0 and -0.1.
        myVector.x += spacing;
        // This shifts every child of Numbers, including any that existed before this call.
        foreach (Transform child in numberObject.transform)
        {
            child.localPosition = new Vector3(child.localPosition.x + myVector.x / -2f, child.localPosition.y, child.localPosition.z);
        }

        if (numString.Length > 6)
        {

            // Only characters past the sixth widen the placard. With eight characters at spacing
            // 0.1, sizeChange is 2: baseMiddle grows by 0.3504 and trimMiddle by 0.3824 on x. The
            // left pieces move +0.1 and the right pieces -0.1, toward the sides where the first
            // and last characters sit.
            int sizeChange = numString.Length - 6; //we have more than six numbers so the middle bits have to be stretched
            baseMiddle.transform.localScale = new Vector3(baseMiddle.transform.localScale.x + spacing * 1.752f * sizeChange, baseMiddle.transform.localScale.y, baseMiddle.transform.localScale.z);
            trimMiddle.transform.localScale = new Vector3(trimMiddle.transform.localScale.x + spacing * 1.912f * sizeChange, trimMiddle.transform.localScale.y, trimMiddle.transform.localScale.z);
            baseLeft.transform.localPosition = new Vector3(baseLeft.transform.localPosition.x + (spacing / 2f) * (sizeChange), baseLeft.transform.localPosition.y, baseLeft.transform.localPosition.z);
            trimLeft.transform.localPosition = new Vector3(trimLeft.transform.localPosition.x + (spacing / 2f) * (sizeChange), trimLeft.transform.localPosition.y, trimLeft.transform.localPosition.z);
            baseRight.transform.localPosition = new Vector3(baseRight.transform.localPosition.x - (spacing / 2f) * (sizeChange), baseRight.transform.localPosition.y, baseRight.transform.localPosition.z);
            trimRight.transform.localPosition = new Vector3(trimRight.transform.localPosition.x - (spacing / 2f) * (sizeChange), trimRight.transform.localPosition.y, trimRight.transform.localPosition.z);
        
        }

        if (activeFont == comicFont)
        {
            // In comic mode the whole row is also shrunk on x and z, on top of each character's
            // own scale.
            numberObject.transform.localScale = new Vector3(0.8f, 1f, 0.8f);
        }

    }

}
