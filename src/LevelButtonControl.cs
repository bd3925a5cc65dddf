/*
 * Sets up one level-select button each time it is enabled. The level number is parsed from the
 * button's name and drawn with one or two digit sprites, and the saved grade decides how many
 * stars light up and whether the button is unlocked. A level with no grade is open only if it is
 * level 1 or the previous level has a grade of 0 or more. Debug builds read grades from separate
 * keys and unlock every button. A click stores the level and starts a delayed load behind a
 * loading overlay.
 */
using UnityEngine;
using System;

public class LevelButtonControl : MonoBehaviour
{

    public tk2dUIItem button;
    public tk2dSprite lockLevel;
    public tk2dSprite one;
    public tk2dSprite ten;
    public tk2dSprite star1;
    public tk2dSprite star2;
    public tk2dSprite star3;

    private int level = -1;
    private int grade = -1;

    void OnEnable()
    {
        // The characters after the first seven must be digits: seven prefix characters followed by
        // 12 give level 12. Anything that is not a number makes Convert throw.
        level = Convert.ToInt32(button.name.Substring(7));
        FreshLevelText();
        if (GameData.isDebugVersioin)
        {
            grade = PlayerPrefs.GetInt("DebugLevel" + level.ToString(), -1);
        }
        else
        {
            grade = PlayerPrefs.GetInt("Level" + level.ToString(), -1);
        }
        // Grade is -1 when nothing is saved, otherwise a star count from 0 to 3. Any other value
        // leaves the stars and the lock as they were.
        switch (grade)
        {
            case -1:
                star1.spriteId = star1.GetSpriteIdByName("DarkStar");
                star2.spriteId = star2.GetSpriteIdByName("DarkStar");
                star3.spriteId = star3.GetSpriteIdByName("DarkStar");

                if (level == 1 || PlayerPrefs.GetInt("Level" + (level - 1).ToString(), -1) >= 0)
                {
                    SetButtonEnable(true);
                }
                else
                {
                    SetButtonEnable(false);
                }
                break;
            case 0:
                SetButtonEnable(true);
                star1.spriteId = star1.GetSpriteIdByName("DarkStar");
                star2.spriteId = star2.GetSpriteIdByName("DarkStar");
                star3.spriteId = star3.GetSpriteIdByName("DarkStar");
                break;
            case 1:
                SetButtonEnable(true);
                star1.spriteId = star1.GetSpriteIdByName("LightStar");
                star2.spriteId = star2.GetSpriteIdByName("DarkStar");
                star3.spriteId = star3.GetSpriteIdByName("DarkStar");
                break;
            case 2:
                SetButtonEnable(true);
                star1.spriteId = star1.GetSpriteIdByName("LightStar");
                star2.spriteId = star2.GetSpriteIdByName("LightStar");
                star3.spriteId = star3.GetSpriteIdByName("DarkStar");
                break;
            case 3:
                SetButtonEnable(true);
                star1.spriteId = star1.GetSpriteIdByName("LightStar");
                star2.spriteId = star2.GetSpriteIdByName("LightStar");
                star3.spriteId = star3.GetSpriteIdByName("LightStar");
                break;
        }

        if (GameData.isDebugVersioin)
        {
            SetButtonEnable(true);
        }

    }

    void OnDisable()
    {
        button.OnClick -= LoadLevel;
    }

    void LoadLevel()
    {
        GameData.currentLevel = level;
        GameData.InstantiateLoading();
        StartCoroutine(GameData.WaitAndLoadLevel(2f));
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    void SetButtonEnable(bool flag)
    {
        if (flag)
        {
            lockLevel.GetComponent<Renderer>().enabled = false;
            one.GetComponent<Renderer>().enabled = true;
            if (level > 9)
            {
                ten.GetComponent<Renderer>().enabled = true;
            }
            // Removing the handler before adding it keeps at most one LoadLevel handler attached
            // across repeated enables.
            button.OnClick -= LoadLevel;
            button.OnClick += LoadLevel;
            button.enabled = true;
        }
        else
        {
            one.GetComponent<Renderer>().enabled = false;
            if (level > 9)
            {
                ten.GetComponent<Renderer>().enabled = false;
            }
            button.enabled = false;
        }
    }

    public void FreshLevelText()
    {
        // Level 12 draws Num2 as the ones digit and Num1 as the tens digit. For level 7 the tens
        // digit is Num0, which SetButtonEnable keeps hidden below 10.
        one.SetSprite("Num" + level % 10);
        if (ten != null)
        {
            ten.SetSprite("Num" + level / 10);
        }

    }

    public static bool isUnLock(int levelIndex)
    {
        if (levelIndex == 1)
        {
            return true;
        }
        // Uses the same rule as the non-debug unlock in OnEnable: level 5 is open once Level4
        // holds 0 or more.
        return (PlayerPrefs.GetInt("Level" + (levelIndex - 1).ToString(), -1) >= 0);
    }
}
