/*
 * Counts down from a set number of seconds and shows mm:ss on a child Text. init sets the length
 * and display, prepare stamps the start time, and counting runs only while the public is_started
 * is true. At zero it stops and dispatches a GAME_OVER event through GameEngine's dispatcher.
 */
using UnityEngine;
using SoshiLibs.Generic;
using System;



public class GameTimerComponent : Singleton<GameTimerComponent>
{
    public int seconds = -1;

    public int current_seconds = -1;
    public bool is_started = false;
    private float time;
    private float elapsed;

    void Start()
    {

    }

    public void init(int value) 
    {
        this.seconds = value;
        this.updateView(this.seconds);
    }

    public void prepare() 
    {
        this.time = UnityEngine.Time.time;
    }

    void Update()
    {
        if(is_started) {

            // Elapsed time is rounded to whole seconds: with 60 seconds and 12.6 elapsed, 13 is
            // taken and 47 shown as 00:47.
            this.elapsed = (int)Math.Round(UnityEngine.Time.time - this.time);
            this.current_seconds = this.seconds - (int)this.elapsed;

            this.updateView(this.current_seconds);

            if(this.current_seconds <= 0) {
                this.is_started = false;

                InteractionActionEvent ev = new InteractionActionEvent(InteractionActionEvent.TYPE.GAME_OVER, null);
                GameEngine.Instance.event_dispatcher.dispatch(ev);
            }
        }
    }

    /**
     * Update the game timer at the top right of the game screen.
     */
    private void updateView(int value) 
    {
        TimeSpan t = TimeSpan.FromSeconds(value);
        // Hours are dropped from the display: 3725 seconds shows as 02:05.
        string display = string.Format("{0:D2}:{1:D2}", t.Minutes, t.Seconds);

        this.gameObject.transform.FindChild("Text").gameObject.GetComponent<UnityEngine.UI.Text>().text = display;
    }
}
