/*
 * Draws an immediate-mode debug interface, shown only while GLOBAL.isDebug is set, that reads and
 * writes shared state in GLOBAL and PlayerPrefs. When Time.timeScale is exactly 1 it shows the
 * spawn rate and buttons that force a win or loss or flip three GLOBAL flags. At any other time
 * scale it shows either a level label with an Option button or, after that button, a full-screen
 * option page. The option page edits GLOBAL.enemyRate, switches three defenders through
 * SelectDefenders, and closes through Back only with exactly three defenders active.
 */
using UnityEngine;

public class GUIController : MonoBehaviour {
    /// <summary>
    /// Pairs a defender's button texture with the ON or OFF label drawn beside it; fields of this
    /// struct type are updated in place by assigning to their members.
    /// </summary>
    private struct STRDefender
    {
        public Texture image;
        public string text;
    }

    /// <summary>
    /// Stretched to the full screen size as the backdrop of the option page.
    /// </summary>
    public Texture gameShellBackground;

    // prototype with sliderbar
    public GUIStyle sliderFont;
    public GUIStyle sliderFont_60;

    /// <summary>
    /// Assigned to GUI.skin at the start of every drawn OnGUI pass, so it styles every control that
    /// has no explicit style.
    /// </summary>
    public GUISkin debug;

    /// <summary>
    /// Frame counter: Start sets it to 100, a refused Back click sets it to 0, and Update then
    /// raises it by one per frame until it reaches 50.
    /// </summary>
    private int warningTimeNumber;

    /// <summary>
    /// InitDefenders fills each entry from the matching GLOBAL texture array, where index 0 goes
    /// with ON and index 1 with OFF.
    /// </summary>
    private STRDefender defenderBasic;
    private STRDefender defenderBlocker;
    private STRDefender defenderClearCache;
    private STRDefender defenderShield;
    private STRDefender defenderSpeeder;
    private STRDefender defenderWhiteHat;
    private STRDefender defenderBlackHole;
    private STRDefender defenderBitBucket;
    private STRDefender defenderCircuitBreaker;
    private STRDefender defenderCounterHack;
    private STRDefender defenderSonar;
    private STRDefender defenderFlicker;

    /// <summary>
    /// Draws three toggles in rows at y 240, 300 and 360, tied to GLOBAL.activationButtons slots 3,
    /// 4 and 6 and to the PlayerPrefs keys circuit_breaker, counter_hack and flicker. A stored 1
    /// means on, and a click then turns the defender off; any other value turns it on. The slot
    /// object is deactivated or activated to match, and only switching on calls
    /// GLOBAL.ReloadingAirplane, with cool_down_s1, s2 or s4 in that slot order.
    /// </summary>
    void SelectDefenders()
    {
        GUI.Label(new Rect(20, 180, 140, 50), "<PAY>", sliderFont);
        GUI.Label(new Rect(100, 240, 60, 50), defenderCircuitBreaker.text, sliderFont);
        if (GUI.Button(new Rect(10, 240, 50, 50), defenderCircuitBreaker.image))
        {
            GLOBAL.preGameobject = GLOBAL.activationButtons[3] as GameObject;
            // PlayerPrefs.GetInt returns 0 for a missing key, so a defender that was never saved
            // counts as off and the first click turns it on.
            if (PlayerPrefs.GetInt("circuit_breaker") == 1)
            {
                GLOBAL.preGameobject.SetActiveRecursively(false);
                defenderCircuitBreaker.image = GLOBAL.textureDefenderCircuitBreaker[1];
                defenderCircuitBreaker.text = "OFF";
                PlayerPrefs.SetInt("circuit_breaker", 0);
            }
            else
            {
                GLOBAL.preGameobject.SetActiveRecursively(true);
        
                defenderCircuitBreaker.image = GLOBAL.textureDefenderCircuitBreaker[0];
                defenderCircuitBreaker.text = "ON";
                GLOBAL.ReloadingAirplane("cool_down_s1", GLOBAL.preGameobject.transform);
                PlayerPrefs.SetInt("circuit_breaker", 1);

            }
            // Runs after either branch with mode 1, so the texture of slot 3 is refreshed whether
            // the defender was switched on or off.
            GLOBAL.SetActiveButtonsTexture(3, "defender_circuit_breaker", 1);

        }

        GUI.Label(new Rect(100, 300, 60, 50), defenderCounterHack.text, sliderFont);
        if (GUI.Button(new Rect(10, 300, 50, 50), defenderCounterHack.image))
        {
            GLOBAL.preGameobject = GLOBAL.activationButtons[4] as GameObject;
            if (PlayerPrefs.GetInt("counter_hack") == 1)
            {
                GLOBAL.preGameobject.SetActiveRecursively(false);
                defenderCounterHack.image = GLOBAL.textureDefenderCounterHack[1];
                defenderCounterHack.text = "OFF";
                PlayerPrefs.SetInt("counter_hack", 0);
            }
            else
            {
                GLOBAL.preGameobject.SetActiveRecursively(true);
                defenderCounterHack.image = GLOBAL.textureDefenderCounterHack[0];
                defenderCounterHack.text = "ON";
                GLOBAL.ReloadingAirplane("cool_down_s2", GLOBAL.preGameobject.transform);
                PlayerPrefs.SetInt("counter_hack", 1);
            }
            GLOBAL.SetActiveButtonsTexture(4, "defender_counter_hack", 1);
        }

        GUI.Label(new Rect(100, 360, 60, 50), defenderFlicker.text, sliderFont);
        if (GUI.Button(new Rect(10, 360, 50, 50), defenderFlicker.image))
        {
            GLOBAL.preGameobject = GLOBAL.activationButtons[6] as GameObject;
            if (PlayerPrefs.GetInt("flicker") == 1)
            {
                GLOBAL.preGameobject.SetActiveRecursively(false);
                defenderFlicker.image = GLOBAL.textureDefenderFlicker[1];
                defenderFlicker.text = "OFF";
                PlayerPrefs.SetInt("flicker", 0);
            }
            else
            {
                GLOBAL.preGameobject.SetActiveRecursively(true);
                defenderFlicker.image = GLOBAL.textureDefenderFlicker[0];
                defenderFlicker.text = "ON";
                GLOBAL.ReloadingAirplane("cool_down_s4", GLOBAL.preGameobject.transform);
                PlayerPrefs.SetInt("flicker", 1);
            }
            GLOBAL.SetActiveButtonsTexture(6, "defender_flicker", 1);
        }
    }

	void OnGUI () 
    {
        if (!GLOBAL.isDebug)
            return;

        GUI.skin = debug;

        // Rows are placed from Screen.height: on an 800-pixel-high screen the label sits at y 42
        // and the buttons at 100, 160, 220, 280 and 340.
        if (Time.timeScale == 1f)
        {
            GLOBAL.preString = " SpawnRate:" + GLOBAL.enemyRate;
            GUI.Label(new Rect(0, Screen.height / 19, 300, 50), GLOBAL.preString, sliderFont);

            if (GUI.Button(new Rect(10, Screen.height / 8, 90, 50), "Win"))
            {
                GLOBAL.isWin = true;
                // passedLevel only grows: winning level 3 after level 5 was passed leaves it at 5
                // and skips the save.
                if (GLOBAL.curLevel > GLOBAL.passedLevel)
                {
                    GLOBAL.passedLevel = GLOBAL.curLevel;
                    PlayerPrefs.SetInt("passed_level", GLOBAL.passedLevel);
                }
                Main.GotoCompletePage();
            }

            if (GUI.Button(new Rect(10, Screen.height / 8 + 60, 90, 50), "Lose"))
            {
                GLOBAL.cpuHealth = 0;
                GLOBAL.isWin = false;
                Main.GotoCompletePage();
            }


            if (GUI.Button(new Rect(10, Screen.height / 8 + 120, 90, 50), "PE"))
            {
                GLOBAL.isParticleOn = GLOBAL.isParticleOn ? false : true;
            }

            if (GUI.Button(new Rect(10, Screen.height / 8 + 180, 90, 50), "CA"))
            {
                GLOBAL.isCoreAniOn = GLOBAL.isCoreAniOn ? false : true;
            }

            if (GUI.Button(new Rect(10, Screen.height / 8 + 240, 90, 50), "CC"))
            {
                GLOBAL.isCoreCoverOn = GLOBAL.isCoreCoverOn ? false : true;
            }            
            // Returning here means the option page is never drawn while the time scale is 1.
            return;
        }

        if (GLOBAL.optionClicked)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), gameShellBackground, ScaleMode.StretchToFill, true, 0f);

            GUI.Label(new Rect(10, 112, 60, 50), "[-]", sliderFont);
            GUI.Label(new Rect(260, 112, 60, 50), "[+]", sliderFont);
            GUI.Label(new Rect(300, 110, 300, 60), "Enemy Rate", sliderFont);
            // The thumb size of 3 takes up part of the 1 to 10 range, so the value that can be
            // reached runs from 1 to 7.
            GLOBAL.enemyRate = GUI.HorizontalScrollbar(new Rect(65, 125, 200, 40), GLOBAL.enemyRate, 1.0f, 10.0f, 3.0f);

            if (GUI.Button(new Rect(10, 10, 160, 80), "Back"))
            {

                // With two or four defenders the page stays open and warningTimeNumber restarts
                // its count from 0.
                if (GLOBAL.activationDefenders.Count == 3)
                {
                    GLOBAL.optionClicked = false;
                    for (int i = 0; i < GLOBAL.activationDefenders.Count; i++)
                    {
                        // Slot 0 is set with mode 0 and every other slot with mode 1; each slot
                        // then gets its cool-down from the defender name stored in it.
                        if (i == 0)
                        {
                            GLOBAL.SetActiveButtonsTexture(i, (string)GLOBAL.activationDefenders[i], 0);
                        }
                        else
                        {
                            GLOBAL.SetActiveButtonsTexture(i, (string)GLOBAL.activationDefenders[i], 1);
                        }

                        GLOBAL.SetBasicBtnCoolDown(i, (string)GLOBAL.activationDefenders[i]);
                    }

                    Debug.Log("Clicked the button with text");
                }
                else
                {
                    warningTimeNumber = 0;
                }
            }
            // Called after the Back check, so the toggles are still drawn in the frame in which
            // Back closes the page.
            SelectDefenders();

        }
        else
        {
            // Example: curChapter 1 and curLevel 7 give (7 - 1) % 5 + 1 = 2, so the label reads
            // L2-2; level 6 gives suffix 1 again.
            GLOBAL.preString = "L" + (GLOBAL.curChapter + 1) + "-" + ((GLOBAL.curLevel - 1) % 5 + 1);
            GUI.Label(new Rect(Screen.width / 2, 30, 100, 50), GLOBAL.preString, sliderFont);
            if (GUI.Button(new Rect(10, 10, 160, 80), "Option"))
            {
                GLOBAL.optionClicked = true;
            }
        }        
    }

    void Start () 
    {
        // 100 is above Update's limit of 50, so the counter stays fixed until a refused Back click
        // resets it.
        warningTimeNumber = 100;
        InitDefenders();
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (warningTimeNumber < 50)
            warningTimeNumber += 1;
	}

    /// <summary>
    /// Sets starting textures and labels without reading PlayerPrefs: basic, blocker and speeder
    /// start at index 0 with ON, and the other nine at index 1 with OFF.
    /// </summary>
    void InitDefenders()
    {
        defenderBasic.image = GLOBAL.textureDefenderBasic[0];
        defenderBasic.text = "ON";
        defenderBlocker.image = GLOBAL.textureDefenderBlocker[0];
        defenderBlocker.text = "ON";
        defenderClearCache.image = GLOBAL.textureDefenderClearCache[1];
        defenderClearCache.text = "OFF";
        defenderShield.image = GLOBAL.textureDefenderShield[1];
        defenderShield.text = "OFF";
        defenderSpeeder.image = GLOBAL.textureDefenderSpeeder[0];
        defenderSpeeder.text = "ON";
        defenderWhiteHat.image = GLOBAL.textureDefenderWhiteHat[1];
        defenderWhiteHat.text = "OFF";
        defenderBlackHole.image = GLOBAL.textureDefenderBlackHole[1];
        defenderBlackHole.text = "OFF";
        defenderBitBucket.image = GLOBAL.textureDefenderBitBucket[1];
        defenderBitBucket.text = "OFF";
        defenderCircuitBreaker.image = GLOBAL.textureDefenderCircuitBreaker[1];
        defenderCircuitBreaker.text = "OFF";
        defenderCounterHack.image = GLOBAL.textureDefenderCounterHack[1];
        defenderCounterHack.text = "OFF";
        defenderSonar.image = GLOBAL.textureDefenderSonar[1];
        defenderSonar.text = "OFF";
        defenderFlicker.image = GLOBAL.textureDefenderFlicker[1];
        defenderFlicker.text = "OFF";
    }
}
