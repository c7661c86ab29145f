/*
 * Runs the title screen as a small state machine. Awake reads saved progress, wires each button to
 * a handler and enters SPLASH. When the splash clip completes, the splash fades out and the menu
 * switches to MENU. changeState hides every menu widget and then shows only those for the new
 * state. The Play button and the level buttons hide the widgets themselves, spawn the loading
 * object and load a scene by build index. CREDITS scrolls the credits upward and returns to MENU
 * when the scroll ends or the credits are tapped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InitialMenu : MonoBehaviourExtends
{
    public tk2dAnimatedSprite splashAnimation;
    public tk2dSprite menuBackground;
    public tk2dButton playButton;
    public tk2dButton stagesButton;
    public tk2dButton creditsButton;
    public tk2dButton backButton;
    public tk2dButton firstLevel;
    public tk2dButton secondLevel;
    public tk2dButton thirdLevel;
    public tk2dButton fourthLevel;
    public tk2dSprite comingSoon;
    public tk2dList list;
    public GameObject credits;
    public GameObject loading;

    protected enum InitialMenuState
    {
        SPLASH,
        MENU,
        LEVELS,
        CREDITS
    }

    /// <summary>
    /// Build index of the scene that Play loads; read from save data in Awake and read again each
    /// time LEVELS is entered.
    /// </summary>
    protected int currentLevel;
    /// <summary>
    /// Highest unlocked level from save data, read only in Awake; it decides which level buttons
    /// LEVELS shows.
    /// </summary>
    protected int maxLevel;
    protected InitialMenuState currentState = InitialMenuState.SPLASH;
    /// <summary>
    /// Instance of the credits prefab, created on the first credits run and reused on later runs.
    /// </summary>
    protected GameObject _credits;
    /// <summary>
    /// When the saved game is complete, LEVELS shows all four levels whatever maxLevel is.
    /// </summary>
    protected bool gameWasFinished;

    protected override void Awake()
    {
        base.Awake();
        this.currentLevel = SaveAndLoadUtil.getCurrentLevel();
        this.maxLevel = SaveAndLoadUtil.getMaxLevel();
        this.playButton.buttonPress = new tk2dButton.ButtonPress(this.playeButtonPress);
        // stagesButton is optional, and every use of it is null-checked.
        if(this.stagesButton != null)
            this.stagesButton.buttonPress = new tk2dButton.ButtonPress(this.stagesButtonPress);
        this.creditsButton.buttonPress = new tk2dButton.ButtonPress(this.creditsButtonPress);        
        this.backButton.buttonPress = new tk2dButton.ButtonPress(this.backButtonPress);
        this.firstLevel.buttonPress = this.secondLevel.buttonPress = this.thirdLevel.buttonPress = this.fourthLevel.buttonPress = new tk2dButton.ButtonPress(this.levelPressButton);
        // The completion delegate is set before changeState(SPLASH) starts the clip, so the end of
        // the splash reaches splashFinish.
        this.splashAnimation.animationCompleteDelegate = new tk2dAnimatedSprite.AnimationCompleteDelegate(this.splashFinish);
        this.gameWasFinished = SaveAndLoadUtil.getGameComplet();
        this.changeState(InitialMenuState.SPLASH);
    }

    protected void changeState(InitialMenuState newState)
    {
        this.currentState = newState;
        // Everything is hidden first, then each case turns on only its own widgets. menuBackground
        // is not part of this reset: SPLASH hides it and splashFinish shows it, so it stays
        // visible in every later state.
        this.splashAnimation.gameObject.active = this.playButton.gameObject.active = this.creditsButton.gameObject.active = this.backButton.gameObject.active = this.firstLevel.gameObject.active = this.secondLevel.gameObject.active = this.thirdLevel.gameObject.active = this.fourthLevel.gameObject.active = this.comingSoon.gameObject.active = this.list.gameObject.active = false;
        if (this.stagesButton != null)
            this.stagesButton.gameObject.active = false;
        // Halts the splash clip on every state change; only the SPLASH case starts it again.
        this.splashAnimation.Stop();
        switch (this.currentState)
        {
            case InitialMenuState.SPLASH:
                this.menuBackground.gameObject.active = false;
                this.splashAnimation.gameObject.active = true;
                this.splashAnimation.Play();
                break;
            case InitialMenuState.MENU:
                this.playButton.gameObject.active = this.creditsButton.gameObject.active = true;
                if (this.stagesButton != null)
                    this.stagesButton.gameObject.active = true;
                break;
            case InitialMenuState.LEVELS:
                this.firstLevel.gameObject.active =
                    this.backButton.gameObject.active =
                    this.comingSoon.gameObject.active =
                    this.list.gameObject.active =
                    this.fourthLevel.gameObject.active =
                    this.thirdLevel.gameObject.active =
                    this.secondLevel.gameObject.active = true;
                this.currentLevel = SaveAndLoadUtil.getCurrentLevel();
                // Buttons are trimmed from the top down. With an unfinished game and maxLevel 2,
                // fourth, comingSoon and third are hidden, leaving first and second. maxLevel 1
                // leaves only first. maxLevel 4 or more, or a finished game, shows all four plus
                // comingSoon.
                if (!this.gameWasFinished && this.maxLevel <= 3)
                {
                    this.fourthLevel.gameObject.SetActive(false);
                    this.comingSoon.gameObject.SetActive(false);
                    if (this.maxLevel <= 2)
                    {
                        this.thirdLevel.gameObject.SetActive(false);
                        if (this.maxLevel <= 1)
                            this.secondLevel.gameObject.SetActive(false);
                    }
                }
                break;
            case InitialMenuState.CREDITS:
                // The coroutine switches back to MENU itself when the scroll ends.
                this.StartCoroutine(this.startCredits());
                break;
        }
    }

	public void splashFinish(tk2dAnimatedSprite sprite, int clipId)
    {
        this.splashAnimation.Stop();
        // The background is shown before the fade starts, so it is behind the splash as the splash
        // fades away.
        this.menuBackground.gameObject.active = true;
        StartCoroutine(this.splashFadeOut());
    }

	public void playeButtonPress (tk2dButton button)
    {
        this.playButton.gameObject.active = this.creditsButton.gameObject.active = false;

        if (this.stagesButton != null)
            this.stagesButton.gameObject.active = false;
        
        // The loading overlay is spawned before the scene load is requested.
        GameObject g = GameObject.Instantiate(this.loading) as GameObject;
        // Loads the scene whose build index equals the saved current level, so level numbers
        // double as build indices.
        Application.LoadLevel(this.currentLevel);
    }

	public void stagesButtonPress (tk2dButton button)
    {
        this.changeState(InitialMenuState.LEVELS);
    }

	public void creditsButtonPress (tk2dButton button)
    {
        this.changeState(InitialMenuState.CREDITS);
    }

	public void backButtonPress (tk2dButton button)
    {
        this.changeState(InitialMenuState.MENU);
    }

	public void levelPressButton (tk2dButton button)
    {
        // Stays 0 if the button is none of the four, and then the scene at build index 0 is
        // loaded.
        int currentLevel = 0;
        if (button == this.firstLevel)
            currentLevel = 1;
        else if (button == this.secondLevel)
            currentLevel = 2;
        else if (button == this.thirdLevel)
            currentLevel = 3;
        else if (button == this.fourthLevel)
            currentLevel = 4;
        // Clears the saved item, points and save point, so the chosen level starts fresh instead
        // of continuing a saved run.
        SaveAndLoadUtil.setCurrentItem(string.Empty);
        SaveAndLoadUtil.setCurrentPoints(0);
        SaveAndLoadUtil.setCurrentSavePoint(0);
        SaveAndLoadUtil.setCurrentLevel(currentLevel);
        // Same widget reset as in changeState, done inline because a scene load follows instead of
        // another menu state.
        this.splashAnimation.gameObject.active = this.playButton.gameObject.active = this.creditsButton.gameObject.active = this.backButton.gameObject.active = this.firstLevel.gameObject.active = this.secondLevel.gameObject.active = this.thirdLevel.gameObject.active = this.fourthLevel.gameObject.active = this.comingSoon.gameObject.active = this.list.gameObject.active = false;
        if (this.stagesButton != null)
            this.stagesButton.gameObject.active = false;
        GameObject g = GameObject.Instantiate(this.loading) as GameObject;
        Application.LoadLevel(currentLevel);
    }

    public void creditsPress(tk2dButton button)
    {
        this.StopCoroutine("startCredits");
        this._credits.GetComponent<tk2dButton>().buttonPress -= new tk2dButton.ButtonPress(this.creditsPress);
        this.changeState(InitialMenuState.MENU);
    }

    public IEnumerator splashFadeOut()
    {
        // Alpha drops by 0.05 every 0.05 s, so a fully opaque splash fades out in about 20 steps,
        // roughly one second, before MENU is shown.
        while (this.splashAnimation.color.a > 0)
        {
            Color color = this.splashAnimation.color;
            color.a -= 0.05f;
            this.splashAnimation.color = color;
            yield return new WaitForSeconds(0.05f);
        }
        this.changeState(InitialMenuState.MENU);
    }

    protected IEnumerator startCredits()
    {
        if (this._credits == null)
            this._credits = GameObject.Instantiate(this.credits) as GameObject;

        // Top of the screen at the credits' depth; the scroll ends once the bottom edge of the
        // credits passes it.
        Vector2 gameTop = GUIUtil.getScreenPosition(ScreenPosition.TopCenter, this.credits.transform.position.z);

        // Cleared either by the tap handler below or by the position check inside the loop.
        bool showCredits = true;
        this._credits.SetActive(true);
        // A tap ends this run; its handler is removed when the run ends.
        tk2dButton.ButtonPress stopCredits = delegate(tk2dButton button)
        {
            showCredits = false;
        };
        this._credits.GetComponent<tk2dButton>().buttonPress += stopCredits;

        // Places the centre half a height below the bottom of the screen, so the credits start
        // just off screen.
        this._credits.transform.position = GUIUtil.getObjectPosition(this.credits, ScreenPosition.BottomCenter, 0, true) + (Vector3.down * (this._credits.renderer.bounds.size.y/2));
        while (showCredits)
        {
            // Moves 0.01 units every 0.05 s, about 0.2 units per second.
            this._credits.transform.position = this._credits.transform.position + Vector3.up * 0.01f;
            yield return new WaitForSeconds(0.05f);

            // Checked after the wait, so a tap is noticed at most one step later.
            if (this._credits.transform.position.y - this._credits.renderer.bounds.size.y/2 > gameTop.y)
                showCredits = false;
        }

        this._credits.GetComponent<tk2dButton>().buttonPress -= stopCredits;

        this._credits.SetActive(false);

        // Returning to MENU here covers both ways the loop can end.
        this.changeState(InitialMenuState.MENU);
    }
}
