using AdventureLib;
using Microsoft.Xna.Framework;
using PixelEngine;

namespace Candy
{
    /// <summary>
    /// Mr. Peabody's front yard: graveyard props, the doorbell scene, and Mr. Pickles before and
    /// after the dog-cat chase.
    /// </summary>
    public class PeabodyFrontYard : OutsideRoom
    {
        Peabody peabody;
        MrPickles mrPickles;

        public float NextYardGroundLevel { get; private set; }

        public PeabodyFrontYard()
            : base("Peabody", 0, 0, "PeabodyFrontYard")
        {
            // Ground line for the fence, 4 scaled pixels above the room's bottom edge.
            NextYardGroundLevel = EndY - PixGame.PixelScale * 4;

            // The walking limit stops 5 scaled pixels short of the right edge.
            EndMoveX = EndX - (6 - 1) * PixGame.PixelScale;

            SimpleObject fallbush;
            Fence fence;
            FrankenPopup popup;
            CandyDoorbell doorbell;

            // fence
                // distance from start to end of fence + half edge portion of fence
            fence = new Fence("FrontFence", 18);
            // Depth 0.91 here and 0.89 for the bush are half of 1.82 and 1.78.
            fence.Depth = 1.82f / 2f;
            fence.DrawEnd = false;
            AddObject(
                fence,
                0, NextYardGroundLevel);
            fence.Color = new PixColor(107, 155, 214);

            fallbush = new SimpleObject("FallBush");
            fallbush.Depth = 1.78f / 2f;
            AddObject(fallbush,
                PixGame.PixelScale * 16, FloorBack);

            // After the chase has started, the cape lies in the yard.
            if (PixSaveState.HasKey("DogCatChase"))
            {
                AddCape();
            }

            // Tombstone images repeat along the yard; only the names and epitaphs differ.
            AddObject(new InteractableEntity("TombStone1")
            {
                Name = "Tomb Stone",

                LookAtString = "\"Here lies Ned.\nHe done got dead.\""
            },
            PixGame.PixelScale * 25, FloorBack);

            AddObject(new InteractableEntity("TombStone2")
            {
                Name = "Tomb Stone",

                LookAtString = "\"Yule B. Next\""
            },
            PixGame.PixelScale * 34, FloorBack);

            AddObject(new InteractableEntity("TombStone3")
            {
                Name = "Tomb Stone",

                LookAtString = "\"I. M. Dead\""
            },
            PixGame.PixelScale * 41, FloorBack);

            AddObject(new InteractableEntity("TombStoneBig") 
            {
                Name = "Big Tomb Stone",
            },
            PixGame.PixelScale * 55, FloorBack);

            // Frankenstein
            popup = new FrankenPopup();
            popup.Depth = 0.49f;
            AddObject(popup,
                PixGame.PixelScale * 56, FloorMid);

            AddObject(new InteractableEntity("TombStone1")
            {
                Name = "Tomb Stone",

                LookAtString = "\"Barry da'Live\""
            },
            PixGame.PixelScale * 71, FloorBack);

            AddObject(new InteractableEntity("TombStone2")
            {
                Name = "Tomb Stone",

                LookAtString = "\"George Johnson\nHanged by Mistake\"",
            },
            PixGame.PixelScale * 79, FloorBack);

            AddObject(new InteractableEntity("TombStone3")
            {
                Name = "Tomb Stone",

                LookAtString = "\"Ted N. Buried\""
            },
            PixGame.PixelScale * 91, FloorBack);

            AddObject(new SimpleObject("SideDoorBlueTrim"),
                PixGame.PixelScale * 107, FloorMid);

            // Doorbell sequence below
            doorbell = new PeabodyDoorbell("Peabody", "WallSwitchSideView");
            // Steps run in order. The player is frozen from the first step until the last step
            // unfreezes him, so the last step has to stay last.
            doorbell.CandySequence = new ScriptedSequence()
            {
                Steps = new SequenceStep[]
                {
                new SequenceStep()
                { 
                    StartAction = () =>
                    {
                        //  walk player to door
                        InGame.Instance.Player.Freeze();                        
                        // The player stops 35 scaled pixels from the right edge, then faces the
                        // door.
                        InGame.Instance.Player.GoToX(EndX - 35 * PixGame.PixelScale, () =>
                        {
                            InGame.Instance.Player.Animation.PlaySequence("WalkRight");
                        });
                    },

                    StepLengthSeconds = 2f
                },
                new SequenceStep()
                { 
                    StartAction = () =>
                    {
                        // A new Peabody is created on every ring. He comes out at 110 scaled
                        // pixels and walks to 23 pixels from the right edge.
                        peabody = new Peabody();

                        AddObject(peabody,
                            PixGame.PixelScale * 110, FloorMid);

                        peabody.GoToX(EndX - 23 * PixGame.PixelScale);
                        peabody.PlaySound("OpenDoor");
                    },

                    StepLengthSeconds = 1f
                },
                new SequenceStep()
                { 
                    StartAction = () =>
                    {
                        peabody.SayText("Owwoo!");
                        peabody.Animation.PlaySequence("Oowoo");
                    },

                    StepLengthSeconds = 3f
                },
                new SequenceStep()
                { 
                    StartAction = () =>
                    {
                        peabody.Animation.PlaySequence("Oowoo");
                        peabody.SayText("Oowwwoo!");
                    },

                    StepLengthSeconds = 3f
                },
                new SequenceStep()
                { 
                    StartAction = () =>
                    {
                        peabody.Animation.PlaySequence("Oowoo");
                        peabody.SayText("Ha! Ha Ha!");
                    },

                    StepLengthSeconds = 3f
                },
                new SequenceStep()
                { 
                    StartAction = () =>
                    {
                        // The player steps up to 10 scaled pixels left of Peabody's middle before
                        // speaking.
                        InGame.Instance.Player.GoToX(peabody.MidX - PixGame.PixelScale * 10);
                        InGame.Instance.Player.SayText("Trick or Treat!");
                    },

                    StepLengthSeconds = 3f
                },
                new SequenceStep()
                { 
                    StartAction = () =>
                    {
                        // The flag that enables the dog-cat chase is saved to disk right after the
                        // candy is given.
                        peabody.GiveCandy();
                        PixSaveState.SetBool("ReadyForDogCatChase", true);
                        PixSaveState.Save();
                    },

                    FinishCheck = (ScriptedSequence sequence) =>
                        {
                            // This step has no fixed length; it ends only once Peabody is no
                            // longer busy.
                            return !peabody.Busy;
                        }
                },
                new SequenceStep()
                { 
                    StartAction = () =>
                    {
                        peabody.Animation.PlaySequence("Stand");
                        peabody.SayText("Toodle-oo!");
                    },

                    StepLengthSeconds = 2f
                },
                new SequenceStep()
                { 
                    StartAction = () =>
                    {
                        // Walks back to 16 scaled pixels from the right edge, toward the door.
                        peabody.GoToX(EndX - 16 * PixGame.PixelScale);
                    },

                    StepLengthSeconds = 0.5f
                },
                new SequenceStep()
                { 
                    StartAction = () =>
                    {
                        // Removes Peabody and unfreezes the player. This undoes the freeze from
                        // the first step.
                        peabody.PlaySound("OpenDoor");
                        RemoveObject(peabody);
                        InGame.Instance.Player.Unfreeze();
                    }
                }
                }
            };

            AddObject(doorbell,
                PixGame.PixelScale * 119, FloorMid - PixGame.PixelScale * 7);

            // Before the chase, the dog wanders between 20 scaled pixels from the left edge and 50
            // from the right edge.
            if (!PixSaveState.HasKey("DogCatChase"))
            {
                mrPickles = new MrPickles();
                AddObject(mrPickles,
                    PixGame.PixelScale * 50, FloorMid);

                mrPickles.ForceStartMoveX = StartX + PixGame.PixelScale * 20;
                mrPickles.ForceEndMoveX = EndX - 50 * PixGame.PixelScale;
                mrPickles.StartWander();
            }

            // During the chase, until the dog is returned, Peabody wanders the yard searching.
            if (PixSaveState.HasKey("DogCatChase") &&
                !PixSaveState.HasKey("ReturnedPickles"))
            {
                AddPeabodySearching();
            }
        }

        public override void Update(float secondsElapsed)
        {
            base.Update(secondsElapsed);

            if (PixSaveState.HasKey("DogCatChase") &&
                !PixSaveState.HasKey("ReturnedPickles"))
            {
                // The dog's Room becoming this yard means the player brought him back. Saving
                // ReturnedPickles below stops this block from running again on the next frame.
                if (MrPickles.Instance.Room == this)
                {
                    // this means MrPickles has returned
                    InGame.Instance.Player.Freeze();

                    MrPickles.Instance.Behavior = EActorBehavior.Normal;
                    MrPickles.Instance.IsFollowingPlayer = false;
                    MrPickles.Instance.Animation.PlaySequence("WalkRight");
                    MrPickles.Instance.Stop();
                    peabody.Stop();
                    peabody.Behavior = EActorBehavior.Normal;
                    
                    // set peabody back to where player was
                    if (peabody.X > StartX + 30 * PixGame.PixelScale)
                    {
                        peabody.GoToX(StartX + PixGame.PixelScale * 30);
                    }

                    // After 2 seconds both head to 18 pixels from the right edge. The player
                    // unfreezes only when the dog gets there and is removed.
                    peabody.SayText("Mr. Pickles!\nYou're back!", 2f, () =>
                    {
                        peabody.SayText("I'm so glad you are safe.\nNow get inside!");
                        peabody.GoToX(EndX - PixGame.PixelScale * 18, () =>
                        {
                            RemoveObject(peabody);
                        });

                        MrPickles.Instance.GoToX(EndX - PixGame.PixelScale * 18, () =>
                        {
                            scene.RemoveObject(MrPickles.Instance);
                            InGame.Instance.Player.Unfreeze();
                        });
                    });

                    // Saved at once, before the speech finishes, so the return is recorded even if
                    // the scene is cut short.
                    PixSaveState.SetBool("ReturnedPickles", true);

                    PixSaveState.Save();

                    // Achievements are optional; with no interface the award is skipped.
                    if (AppStore.AchievementInterface != null)
                    {
                        AppStore.AchievementInterface.AwardAchievement("MrPickles");
                    }
                }
            }
        }

        public override void Start()
        {
            base.Start();

            // The TalkedAboutPickles flag keeps this remark from repeating on later visits.
            if (PixSaveState.HasKey("DogCatChase") &&
                !PixSaveState.HasKey("ReturnedPickles") &&
                !PixSaveState.HasKey("TalkedAboutPickles"))
            {
                InGame.Instance.Player.SayText("Mr. Peabody seems pretty upset\nabout Mr. Pickles running off.");
                PixSaveState.SetBool("TalkedAboutPickles", true);
            }
        }

        public void AddCape()
        {
            BlackCape cape = new BlackCape();
            AddObject(cape,
                PixGame.PixelScale * 24, FloorMid);
        }

        public void AddPeabodySearching()
        {
            // Update relies on this Peabody when the dog returns. He is added under the same save
            // conditions that Update checks.
            peabody = new Peabody();
            AddObject(peabody,
                StartX + 50 * PixGame.PixelScale, FloorMid);
            peabody.StartWander();

            // The wandering dog exists only if it was created before the chase, so it is removed
            // only when present.
            if (mrPickles != null)
            {
                RemoveObject(mrPickles);
            }
        }
    }
}
