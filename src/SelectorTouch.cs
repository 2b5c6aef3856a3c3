/*
 * Runs a two-player keyboard selection screen where each player picks a skin, then a ship, then a
 * control scheme. Players browse with their previous and next keys, confirm with their validate
 * key and back up one step with their return key. Three flags per player record finished steps,
 * and Update lights the matching highlight. When both ready markers show, a 4 second countdown
 * starts; if it completes, input stops, the screen fades to white and, one second later, Switcher
 * starts the game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class SelectorTouch : MonoBehaviour
{
    [Header("Visuel")]
    public SelectorSkin SkinP1;
    public SelectorSkin ShipP1;
    public SelectorSkin SkinP2;
    public SelectorSkin ShipP2;
    public SelectorControl ControlP1;
    public SelectorControl ControlP2;

    [Header("Touche P1")]
    public KeyCode PrécédentP1;
    public KeyCode SuivantP1;
    public KeyCode ValidéP1;
    public KeyCode RetourP1;
    /// <summary>
    /// These are player 1's step flags; the step being edited is the first one still false.
    /// </summary>
    bool SkinP1Validé;
    bool ShipP1Validé;
    bool ControlP1Validé;
    /// <summary>
    /// These are delay gates, set false when the previous step is confirmed and true 0.1 s later.
    /// The ship and control steps accept confirmation only while their gate is true.
    /// </summary>
    bool P1ShipCanBeTrue;
    bool P1ControlCanBeTrue;
    public GameObject PrêtP1;
    public GameObject HighLightSkinP1;
    public GameObject HighLightShipP1;
    public GameObject HighLightControlP1;

    [Header("Touche P2")]
    public KeyCode PrécédentP2;
    public KeyCode SuivantP2;
    public KeyCode ValidéP2;
    public KeyCode RetourP2;
    bool SkinP2Validé;
    bool ShipP2Validé;
    bool ControlP2Validé;
    bool P2ShipCanBeTrue;
    bool P2ControlCanBeTrue;
    public GameObject PrêtP2;
    public GameObject HighLightSkinP2;
    public GameObject HighLightShipP2;
    public GameObject HighLightControlP2;

    [Header("Autre Paramètre")]
    public GameObject Fade;
    public GameObject Timer;
    public SwitchScene Switcher;
    public GameObject Return;
    public GameObject CommentJouer;
    public CursorEnable CursorSciprt;
    /// <summary>
    /// While true, selection is skipped and Update shows the Return panel and frees the cursor
    /// every frame. WldGoMenuFalse clears it.
    /// </summary>
    public bool WldGoMenu;
    /// <summary>
    /// Set false once the countdown completes, which ends all selection input; nothing sets it back
    /// after Start.
    /// </summary>
    bool CanSelect;
    /// <summary>
    /// True while a countdown is pending; WaitToConfirme checks it after its wait, before leaving
    /// the screen.
    /// </summary>
    bool ChoiceConfirme;

    private void Start()
    {
        CanSelect = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (!WldGoMenu && CanSelect)
        {
            // The rest of this block still runs in the frame Escape is read, and the check at its
            // end then sees WldGoMenu and stops any pending countdown.
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                WldGoMenu = true;
            }
            // The step blocks below are separate ifs, not else-ifs, so a confirmation falls into
            // the next step's block in the same frame, while GetKeyUp is still true.
            if (!SkinP1Validé)
            {
                HighLightSkinP1.SetActive(true);
                HighLightShipP1.SetActive(false);
                HighLightControlP1.SetActive(false);


                if (Input.GetKeyUp(SuivantP1))
                {
                    SkinP1.NextVisual();
                    // The skin and control highlights are stepped with their selectors so both
                    // indexes stay equal; the ship step has no highlight.
                    HighLightSkinP1.GetComponent<HighLightSkin>().NextVisual();

                }
                if (Input.GetKeyUp(PrécédentP1))
                {
                    SkinP1.PreviousVisual();
                    HighLightSkinP1.GetComponent<HighLightSkin>().PreviousVisual();

                }

                if (Input.GetKeyUp(ValidéP1))
                {
                    SkinP1Validé = true;
                    // The gate is cleared before the ship block below runs this frame, so this one
                    // key release cannot also confirm the ship. The gate reopens 0.1 s later.
                    P1ShipCanBeTrue = false;
                    StartCoroutine(ShipP1CanBeTrue());
                }
            }
            if (SkinP1Validé && !ShipP1Validé)
            {
                HighLightSkinP1.SetActive(false);
                HighLightShipP1.SetActive(true);
                HighLightControlP1.SetActive(false);


                if (Input.GetKeyUp(SuivantP1))
                {
                    ShipP1.NextVisual();
                }
                if (Input.GetKeyUp(PrécédentP1))
                {
                    ShipP1.PreviousVisual();
                }

                if (Input.GetKeyUp(ValidéP1))
                {
                    // A press within 0.1 s of confirming the skin is ignored here, but it still
                    // restarts the control gate.
                    if (P1ShipCanBeTrue)
                    {
                        ShipP1Validé = true;
                    }

                    P1ControlCanBeTrue = false;
                    StartCoroutine(ControlP1CanBeTrue());
                }

                // Going back reopens the skin step; the control block below is skipped this frame
                // because it needs the skin flag.
                if (Input.GetKeyUp(RetourP1))
                {
                    SkinP1Validé = false;
                }
            }

            if (SkinP1Validé && ShipP1Validé && !ControlP1Validé)
            {
                HighLightSkinP1.SetActive(false);
                HighLightShipP1.SetActive(false);
                HighLightControlP1.SetActive(true);


                if (Input.GetKeyUp(SuivantP1))
                {
                    ControlP1.NextVisual();
                    HighLightControlP1.GetComponent<HighLightSkin>().NextVisual();

                }
                if (Input.GetKeyUp(PrécédentP1))
                {
                    ControlP1.PreviousVisual();
                    HighLightControlP1.GetComponent<HighLightSkin>().PreviousVisual();

                }

                if (Input.GetKeyUp(ValidéP1))
                {
                    if (P1ControlCanBeTrue)
                    {
                        ControlP1Validé = true;
                    }
                }

                if (Input.GetKeyUp(RetourP1))
                {
                    // Clearing the ship flag also sends this frame to the else branch below, which
                    // hides the ready marker.
                    ShipP1Validé = false;
                }
            }

            if (SkinP1Validé && ShipP1Validé && ControlP1Validé)
            {

                HighLightSkinP1.SetActive(false);
                HighLightShipP1.SetActive(false);
                HighLightControlP1.SetActive(false);



                // The countdown checks read this marker's activeSelf, so a player's readiness is
                // carried by this object's state.
                PrêtP1.SetActive(true);



                // Going back cancels the countdown. Only the countdown is stopped, so the other
                // player's step delays still end.
                if (Input.GetKeyUp(RetourP1))
                {
                    ControlP1Validé = false;

                    Timer.SetActive(false);

                    StopCoroutine("WaitToConfirme");
                }
            }
            else
            {
                PrêtP1.SetActive(false);

            }

            // Player 2 repeats player 1's steps with its own keys, flags and gates, sharing Timer
            // and the countdown.
            if (!SkinP2Validé)
            {
                HighLightSkinP2.SetActive(true);
                HighLightShipP2.SetActive(false);
                HighLightControlP2.SetActive(false);


                if (Input.GetKeyUp(SuivantP2))
                {
                    SkinP2.NextVisual();
                    HighLightSkinP2.GetComponent<HighLightSkin>().NextVisual();

                }
                if (Input.GetKeyUp(PrécédentP2))
                {
                    SkinP2.PreviousVisual();
                    HighLightSkinP2.GetComponent<HighLightSkin>().PreviousVisual();

                }

                if (Input.GetKeyUp(ValidéP2))
                {
                    SkinP2Validé = true;
                    P2ShipCanBeTrue = false;
                    StartCoroutine(ShipP2CanBeTrue());
                }
            }
            if (SkinP2Validé && !ShipP2Validé)
            {
                HighLightSkinP2.SetActive(false);
                HighLightShipP2.SetActive(true);
                HighLightControlP2.SetActive(false);


                if (Input.GetKeyUp(SuivantP2))
                {
                    ShipP2.NextVisual();
                }
                if (Input.GetKeyUp(PrécédentP2))
                {
                    ShipP2.PreviousVisual();
                }

                if (Input.GetKeyUp(ValidéP2))
                {
                    if (P2ShipCanBeTrue)
                    {
                        ShipP2Validé = true;
                    }

                    P2ControlCanBeTrue = false;
                    StartCoroutine(ControlP2CanBeTrue());
                }

                if (Input.GetKeyUp(RetourP2))
                {
                    SkinP2Validé = false;
                }
            }

            if (SkinP2Validé && ShipP2Validé && !ControlP2Validé)
            {
                HighLightSkinP2.SetActive(false);
                HighLightShipP2.SetActive(false);
                HighLightControlP2.SetActive(true);


                if (Input.GetKeyUp(SuivantP2))
                {
                    ControlP2.NextVisual();
                    HighLightControlP2.GetComponent<HighLightSkin>().NextVisual();

                }
                if (Input.GetKeyUp(PrécédentP2))
                {
                    ControlP2.PreviousVisual();
                    HighLightControlP2.GetComponent<HighLightSkin>().PreviousVisual();

                }

                if (Input.GetKeyUp(ValidéP2))
                {
                    if (P2ControlCanBeTrue)
                    {
                        ControlP2Validé = true;
                    }
                }

                if (Input.GetKeyUp(RetourP2))
                {
                    ShipP2Validé = false;
                }
            }

            if (SkinP2Validé && ShipP2Validé && ControlP2Validé)
            {

                HighLightSkinP2.SetActive(false);
                HighLightShipP2.SetActive(false);
                HighLightControlP2.SetActive(false);



                PrêtP2.SetActive(true);



                if (Input.GetKeyUp(RetourP2))
                {
                    ControlP2Validé = false;

                    Timer.SetActive(false);

                    StopCoroutine("WaitToConfirme");
                }
            }
            else
            {
                PrêtP2.SetActive(false);

            }

            // Starts one 4 s wait when both players become ready. Going back stops it, so the
            // countdown runs in full each time both are ready again.
            if (PrêtP1.activeSelf && PrêtP2.activeSelf && !ChoiceConfirme)
            {
                Timer.SetActive(true);
                ChoiceConfirme = true;
                // It is started by name so that the string form of StopCoroutine can stop it.
                StartCoroutine("WaitToConfirme");

            }

            // The help panel or the return panel being open also blocks the countdown.
            if (!PrêtP1.activeSelf || !PrêtP2.activeSelf || CommentJouer.activeSelf || WldGoMenu)
            {
                // This runs every frame while either marker is off, which also keeps the timer
                // hidden before anyone is ready.
                Timer.SetActive(false);
                ChoiceConfirme = false;
                StopCoroutine("WaitToConfirme");
            }
        }

        // This check sits outside the selection block, so the panel stays up after Escape until
        // WldGoMenuFalse is called.
        if (WldGoMenu)
        {

            Return.SetActive(true);

            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
        }
    }

    /// <summary>
    /// Clears the menu request so the next Update resumes selection; it does not hide Return
    /// itself.
    /// </summary>
    public void WldGoMenuFalse()
    {
        WldGoMenu = false;
    }

    /// <summary>
    /// Each of the four gate coroutines reopens one step's confirmation after 0.1 s. If one is
    /// started again while it waits, both run, and the first to finish opens the gate.
    /// </summary>
    IEnumerator ShipP1CanBeTrue()
    {
        yield return new WaitForSeconds(0.1f);
        P1ShipCanBeTrue = true;
    }

    IEnumerator ShipP2CanBeTrue()
    {
        yield return new WaitForSeconds(0.1f);
        P2ShipCanBeTrue = true;
    }

    IEnumerator ControlP1CanBeTrue()
    {
        yield return new WaitForSeconds(0.1f);
        P1ControlCanBeTrue = true;
    }

    IEnumerator ControlP2CanBeTrue()
    {
        yield return new WaitForSeconds(0.1f);
        P2ControlCanBeTrue = true;
    }

    /// <summary>
    /// After 4 s it acts only if ChoiceConfirme is still set. It then stops selection, calls
    /// CursorSciprt.DisableCursor, shows the white fade and queues WaitGoGame.
    /// </summary>
    IEnumerator WaitToConfirme()
    {
        yield return new WaitForSeconds(4f);
        if (ChoiceConfirme)
        {
            CanSelect = false;
            CursorSciprt.DisableCursor();
            Fade.SetActive(true);
            Fade.GetComponent<FadeMenu>().FadeWhite();

            StartCoroutine(WaitGoGame());
        }
    }
    /// <summary>
    /// The fade runs for one second before Switcher.StartGame is called.
    /// </summary>
    IEnumerator WaitGoGame()
    {
        yield return new WaitForSeconds(1f);
        Switcher.StartGame();
    }
}
