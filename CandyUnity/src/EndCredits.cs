/*
 * Fills in the scrolling credit lines and adds an interrupt check to each update. The base scroll
 * runs first; a click on "Interrupt" then asks the game to show the credit interrupt and clears
 * pressed input.
 */
using System;

using PixelEngine;

namespace Candy
{
    public class EndCredits : ScrollingCredits
    {
        public EndCredits()
        {
            // Entries are listed top to bottom as title, role headings and names, with null and
            // empty entries separating the groups.
            Credits = new String[]
            {
                "Candy, Please!",
                null,
                null,
                "A Brarafen Software Game",
                null,
                null,
                "Programming and Audio:",
                "Alex Brenner",
                null,
                "Art and Game Design:",
                "Alex Brenner",
                "Dana Whitfield",
                null,
                "Font:",
                "Ren Takahara",
                "",
                "Playtesting:",
                "PixelPilgrim",
                "PlayGrove",
                "CubicLemons",
                "Sam Kowal",
                "",
                "Thanks to the following\nFreesound users:",
                "SoundSmith",
                "reedlark",
                "Echofold",
                "ab491",
                "ghostrunner7",
                "The Count",
                "gablewright",
                "bearing207",
                "Robin4Always",
                "mirl",
                "tonewerk",
                "paulmakesnoise",
                "Sardinia_T",
                "tilehop",
                "nora5k"
            };


        }

        public override void Update(float secondsElapsed)
        {
            base.Update(secondsElapsed);

            if (PixGameBase.InputManager.WasClicked("Interrupt"))
            {
                InGame.Instance.ShowCreditInterrupt();
                // Pressed input is cleared only after the interrupt has been shown.
                PixGameBase.InputManager.ClearPressed();
            }
        }
    }
}
