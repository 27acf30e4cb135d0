/*
 * Runs the main adventure state. It builds the neighbourhood of rooms, doors and gates, then
 * either plays a scripted intro or, once the intro has played, places the player, brother and cat
 * and hands over control. Start wires everything up in a fixed order: load the save, rebuild the
 * lists, add rooms, restore wardrobe items, then check lights. Each frame, Update handles skipping
 * the intro and keeps walking groups of kids on the street. EndGame plays the closing sequence,
 * which ends in the game-over popup. Save-state keys hold progress between sessions: whether the
 * intro line was said, the costumes worn, the pumpkin, and wardrobe items.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;

using AdventureLib;
using PixelEngine;

namespace Candy
{
    public class InGame : AdventureGameState
    {
        /// <summary>
        /// Camera pans, fades and credits shown the first time Start runs; each step's lambda runs
        /// when that step begins.
        /// </summary>
        PixelEngine.ScriptedSequence introSequence;
        PixelEngine.FadeCredits introCredits;
        /// <summary>
        /// Created only on the intro path of Start, so it stays null if Start has only taken the
        /// gameplay branch.
        /// </summary>
        PixelEngine.DialogButton skipIntroButton;

        /// <summary>
        /// Kids currently walking the street; Update spawns a new group whenever this list is empty
        /// and kid groups aren't suppressed.
        /// </summary>
        private List<Kid> kids = new List<Kid>();

        Candy.RecordUI recordUI;

        PixelEngine.ScriptedSequence endSequence;
        EndCredits endCredits;

        /// <summary>
        /// Only constructed when a controller is the primary input; it is null otherwise, so every
        /// use of it sits behind the same controller check.
        /// </summary>
        PixelEngine.PixText pressStartText;

        /// <summary>
        /// Set once the intro reaches its press-start step; from then on any initial input in
        /// Update skips straight to gameplay.
        /// </summary>
        bool inPressStart;

        /// <summary>
        /// Blocks Update's automatic kid spawning while the intro's opening shots play; the intro
        /// clears it once it has placed its own groups.
        /// </summary>
        private bool supressKidGroups = false;

        /// <summary>
        /// Hides the base Instance with a typed cast, so it yields null whenever the active
        /// adventure state is not an InGame.
        /// </summary>
        public static new InGame Instance { get { return AdventureGameState.Instance as InGame; } }
        public new Player Player { get { return base.Player as Player; } set { base.Player = value; } }

        public bool InIntro { get; private set; }
        public bool PlayedIntro { get; set; }
        public List<IScarableEntity> ScarableEntities { get; private set; }
        /// <summary>
        /// Light group name mapped to every light registered under it; rebuilt empty on each Start
        /// and filled through AddLight.
        /// </summary>
        public Dictionary<string, List<RectangularLight>> Lights { get; private set; }
        public static string WornCostume { get; set; }
        public static string WornCostumeBrother { get; set; }
        public bool disablingAchievement;

        /// <summary>
        /// Static x position for wardrobe items that can't be put back into the wardrobe;
        /// AddWardrobeCreatedItems resets it and each dropped item advances it.
        /// </summary>
        private static float itemOffset = 0;

        public InGame()
        {
            // Lets the "SkipIntro" input share the bindings of the "VisitWebsite" mapping, which
            // Update then checks while the skip button is visible.
            InputManager.AddMappingAlias("SkipIntro", "VisitWebsite");

            introCredits = new FadeCredits();
            introCredits.RemoveFromSceneOnFinish = true;
            introCredits.TextColor = PixelEngine.PixColor.Orange;
            introCredits.ShowSeconds = 2.0f;
            // Credits and the press-start prompt share a position 10% in from the screen's left
            // and top edges.
            introCredits.X = PixGame.Instance.ScreenWidth * 0.1f;
            introCredits.Y = PixGame.Instance.ScreenHeight * 0.1f;
            introCredits.Credits = new string[]
            {
                "Brarafen Software Presents",
                "",
                "A \"Quiet, Please!\" Game",
                "",
                "Candy, Please!"
            };

            // The prompt text depends on the store type; any other controller platform gets a
            // generic "Press Start".
            if (InputManager.UseControllerAsPrimaryInput())
            {
                if(AppStore.StoreType == EAppStore.XBoxOne)
                {
                    pressStartText = new PixelEngine.PixText("Press 'O' Button to Start");
                }
                else if(AppStore.StoreType == EAppStore.PS4)
                {
                    pressStartText = new PixelEngine.PixText("Press 'A' Button to Start");
                }
                else
                {
                    pressStartText = new PixelEngine.PixText("Press Start");
                }
                pressStartText.DrawAbsolute = true;
                pressStartText.X = introCredits.X;
                pressStartText.Y = introCredits.Y;
            }

            introSequence = new ScriptedSequence();
            introSequence.RemoveFromSceneOnFinish = true;
            // Steps run in order; a step ends after StepLengthSeconds or, where one is given, once
            // FinishCheck returns true.
            introSequence.Steps = new SequenceStep[]
            {
                new SequenceStep()
                {
                    StartAction = ()=>
                    {
                        FadeIn(5.0f);

                        // Clearing the focus entity frees the camera, so the CameraDX set below
                        // pans it instead of it following someone.
                        CameraFocusEntity = null;
                        
                        PixGame.Instance.PlayBackgroundMusic("CandyPlease");

                        SetRoom(GetRoom("FrontYardNeighbor2"));
                        CenterCameraOnRoom();
                        // Starts the view 20 scaled pixels left of the room's centre and drifts
                        // right at 4 scaled pixels per unit of CameraDX.
                        Scene.CameraX -= PixGame.PixelScale * 20;
                        Scene.CameraDX = PixGame.PixelScale * 4;
                    },
                    StepLengthSeconds = 4.0f
                },
                new SequenceStep()
                {
                    StartAction = ()=>
                    {
                        Scene.AddObject(introCredits);
                    },
                    StepLengthSeconds = 2.0f
                },
                new SequenceStep()
                {
                    StartAction = ()=>
                    {
                        // The cast depends on the first step having set the current room to
                        // "FrontYardNeighbor2".
                        Crow crow2 = (CurrentRoom as Neighbor2FrontYard).Crow2;

                        crow2.Caw();
                        crow2.FlyTo(crow2.MidPoint + new Vector2(1000, -500), null);
                    },
                    StepLengthSeconds = 3.0f
                },
                new SequenceStep()
                {
                    StartAction = ()=>
                    {
                        FadeOut(1.0f);
                    },
                    StepLengthSeconds = 1.5f
                },
                new SequenceStep()
                {
                    StartAction = ()=>
                    {
                        // Three kids walk right and two walk left; adding them before clearing
                        // suppression means Update sees a non-empty list and adds no extra group
                        // here.
                        AddKidGroup(3, 1);
                        AddKidGroup(2, -1);

                        supressKidGroups = false;

                        SetRoom(GetRoom("FrontYardNeighbor1"));
                        CenterCameraOnRoom();
                        Scene.CameraX -= PixGame.PixelScale * 20;
                        Scene.CameraDX = PixGame.PixelScale * 4;

                        //Add a stray cat
                        StrayCat cat = new StrayCat();
                        // The cat ignores room bounds and is sent about a million units to the
                        // right, so it just keeps walking across the shot.
                        cat.IgnoreBounds = true;
                        cat.Room = CurrentRoom;
                        cat.X = cat.Room.StartX + PixGame.PixelScale * 10;
                        cat.Y = cat.Room.FloorMid - cat.Height;
                        Scene.AddObject(cat);

                        cat.GoToX(cat.X + 1000000);

                        FadeIn(1.0f);
                    },
                    StepLengthSeconds = 8.0f
                },
                new SequenceStep()
                {
                    StartAction = ()=>
                    {
                        FadeOut(1.0f);
                    },
                    StepLengthSeconds = 1.5f
                },
                new SequenceStep()
                {
                    StartAction = ()=>
                    {
                        SetRoom(GetRoom("FrontStreetLeft"));
                        CenterCameraOnRoom();
                        Scene.CameraX -= PixGame.PixelScale * 30;
                        Scene.CameraDX = PixGame.PixelScale * 5;

                        FadeIn(1.0f);
                    },
                    FinishCheck = (ScriptedSequence sequence)=> 
                    {
                        // Pans until the screen's right edge passes the end of "FrontStreetRight",
                        // e.g. CameraX 900 plus screen width 320 passes an EndX of 1200.
                        return Scene.CameraX + PixGame.Instance.ScreenWidth > GetRoom("FrontStreetRight").EndX;
                    }
                },
                new SequenceStep()
                {
                    StartAction = ()=>
                    {
                        Scene.CameraDX = 0;
                    },
                    StepLengthSeconds = 0.5f
                },
                new SequenceStep()
                {
                    StartAction = ()=>
                    {
                        // Without a controller nothing is shown, and CheckPressStart returns true
                        // at once, so this step ends right away.
                        if(InputManager.UseControllerAsPrimaryInput())
                        {
                            PixGame.Instance.CameraDX = 0;
                            Scene.AddObject(pressStartText);
                            inPressStart = true;
                        }
                    },
                    FinishCheck = CheckPressStart
                },
                new SequenceStep()
                {
                    StartAction = ()=>
                    {
                        FadeOut(1.0f);

                        PixGame.Instance.PlayBackgroundMusic(null, 0.5f, 0.5f);
                    },
                    StepLengthSeconds = 1.5f
                },
                new SequenceStep()
                {
                    StartAction = ()=>
                    {
                        // Switches to the "InGame" state; because Start has already set
                        // PlayedIntro, running Start again on this instance takes the gameplay
                        // branch.
                        PixGame.Instance.SetGameState("InGame");
                    }
                }
            };

            endCredits = new EndCredits();
            // Kept in the scene after finishing, so the end sequence can keep polling
            // endCredits.Finished.
            endCredits.RemoveFromSceneOnFinish = false;

            endSequence = new ScriptedSequence();
            endSequence.RemoveFromSceneOnFinish = true;
            endSequence.Steps = new SequenceStep[]
            {
                new SequenceStep()
                {
                    StartAction = ()=>
                    {
                        FadeOut(1.0f);
                    },
                    StepLengthSeconds = 2.0f
                },
                new SequenceStep()
                {
                    StartAction = ()=>
                    {
                        // Removes the playable characters so the eating-candy actors can stand in
                        // for them at the player's last position.
                        Scene.RemoveObject(Instance.Player);
                        Scene.RemoveObject(Brother.Instance);
                        Scene.RemoveObject(Snowball.Instance);

                        if(menuButton != null)
                        {
                            menuButton.Visible = false;
                        }

                        GirlEatingCandy girl = new GirlEatingCandy();
                        girl.Room = CurrentRoom;
                        // The player's X still holds its last value after removal, so the girl
                        // appears where the player stood.
                        girl.X = Instance.Player.X;
                        girl.Y = CurrentRoom.FloorMid - girl.Height;
                        Scene.AddObject(girl);

                        girl.Animation.PlaySequence("EatCandyRight");

                        CandyBowl.Instance.X = Instance.Player.X + PixGame.PixelScale * 5;
                        CandyBowl.Instance.Y = CurrentRoom.FloorMid - CandyBowl.Instance.Height;

                        BrotherEatingCandy brother = new BrotherEatingCandy();
                        brother.Room = CurrentRoom;
                        // The brother stands 9 scaled pixels right of the girl, with the candy
                        // bowl between them at 5 pixels.
                        brother.X = girl.X + PixGame.PixelScale * 9;
                        brother.Y = CurrentRoom.FloorMid - brother.Height;
                        Scene.AddObject(brother);

                        brother.Animation.PlaySequence("EatCandyLeft");

                        FadeIn(2);
                    },
                    StepLengthSeconds = 10.0f
                },
                new SequenceStep()
                {
                    StartAction = ()=>
                    {
                        FadeOut(1);
                    },
                    StepLengthSeconds = 1.0f
                },
                new SequenceStep()
                {
                    StartAction = ()=>
                    {
                        // Uses the static instances, which depend on the previous step having
                        // created both eating actors.
                        GirlEatingCandy.Instance.Animation.PlaySequence("SleepRight");
                        BrotherEatingCandy.Instance.Animation.PlaySequence("SleepLeft");
                    },
                    StepLengthSeconds = 2.0f
                },
                new SequenceStep()
                {
                    StartAction = ()=>
                    {
                        FadeIn(2);
                    },
                    StepLengthSeconds = 5
                },
                new SequenceStep()
                {
                    StartAction = ()=>
                    {
                        FadeOut(5);
                    },
                    StepLengthSeconds = 5
                },
                new SequenceStep()
                {
                    StartAction = ()=>
                    {
                        PixGame.Instance.BackgroundColor = PixelEngine.PixColor.Black;

                        FadeIn(1);

                        // The running end sequence is the one object kept, so it can continue to
                        // the credits and game-over steps.
                        Scene.RemoveAllObjectsExcept(endSequence);

                        Scene.CameraX = Scene.CameraY = 0;
                        CameraFocusEntity = null;

                        PixGame.Instance.PlayBackgroundMusic("CandyPlease");

                        Scene.AddObject(endCredits);
                    },
                    FinishCheck = (ScriptedSequence sequence)=>
                    {
                        // Holds this step until the credits report they are done, however long
                        // they take.
                        return endCredits.Finished;
                    }
                },
                new SequenceStep()
                {
                    StartAction = ()=>
                    {
                        // Fades the music out over two seconds, matching this step's length,
                        // before the popup appears.
                        PixGame.Instance.PlayBackgroundMusic(null, 2, 0);
                    },
                    StepLengthSeconds = 2.0f
                },
                new SequenceStep()
                {
                    StartAction = ()=>
                    {
                        ShowGameOver();
                    }
                }
            };

            recordUI = new Candy.RecordUI()
            {
                HorizontalAlignment = EHorizontalAlignment.Center,
                VerticalPadding = PixGame.PixelScale * 5,
                Visible = false
            };

            // Hidden at first; ShowRecordUI and HideRecordUI toggle it, and TextWasSaid forwards
            // spoken lines to it.
            upperRightStack.Children.Add(recordUI);

            // Registers candy-wrapper particles that launch upward with random velocity, fall
            // under gravity and bounce off a floor 3 scaled pixels above the room's bottom,
            // keeping 30% of vertical and 50% of horizontal speed per bounce.
            PixelParticleSystem.AddParticleType("CandyWrapper", new SimplePhysicsParticle()
            {
                Duration = 100,
                DurationRand = 0.3f,
                DX = 0,
                DY = -PixGame.PixelScale * 30,
                VelocityRand = 30 * PixGame.PixelScale,
                Gravity = 90 * PixGame.PixelScale,
                BaseY = Room.RoomHeight - PixGame.PixelScale * 3,
                YRestitution = 0.3f,
                XRestitution = 0.5f,
                Fade = false
            });
        }

        /// <summary>
        /// Step finish check for the press-start prompt. With a controller it waits for an initial
        /// input, then removes the prompt and clears pressed input so the same press isn't read
        /// again; without a controller it finishes immediately.
        /// </summary>
        private bool CheckPressStart(ScriptedSequence sequence)
        {
            if(InputManager.UseControllerAsPrimaryInput())
            {
                if(InputManager.GetInitialInput())
                {
                    Scene.RemoveObject(pressStartText);
                    InputManager.ClearPressed();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        public override void Start()
        {
            base.Start();

            // The save is loaded before anything reads save keys: rooms, wardrobe items, lights
            // and costumes all depend on it.
            CloseAllPopups();

            //Load state from disk
            PixSaveState.Load();

            // Rebuilt on every Start so entities and lights from an earlier run don't carry over.
            ScarableEntities = new List<IScarableEntity>();
            Lights = new Dictionary<string, List<RectangularLight>>();

            Kid.PistolInWorld = false;
            Player = new Player();
            InIntro = !PlayedIntro;
            inPressStart = false;

            Wardrobe.WardrobeUI.ClearItems();

            AddRooms();

            // Must run after AddRooms, because items that can't go back into the wardrobe are
            // dropped into the "Bedroom" room.
            AddWardrobeCreatedItems();

            // Only sees light groups registered through AddLight since Lights was recreated above.
            CheckLights();

            // The first Start plays the intro and marks it as played; later Starts place the
            // characters and begin play.
            if (!PlayedIntro)
            {
                //Turn off the menu button
                if(menuButton != null) menuButton.Visible = false;

                //Turn off the ABXY dock
                if (inputButtonDock != null) inputButtonDock.Visible = false;

                // The skip button goes at the front of the main dock but stays hidden until Update
                // sees some input during the intro.
                mainDock.Children.Insert(0, skipIntroButton = new DialogButton("SkipIntro", "Skip") { HorizontalAlignment = EHorizontalAlignment.Center, Visible = false });

                PlayedIntro = true;
                supressKidGroups = true;
                Scene.AddObject(introSequence);
                introSequence.Start();
            }
            else
            {
                InIntro = false;
                supressKidGroups = false;

                string costumeName = "Girl";
                // costumeName is passed by ref, so "Girl" is the fallback kept when TryGetString
                // doesn't replace it; the brother's costume below works the same way with
                // "Brother".
                PixSaveState.TryGetString("WornCostume", ref costumeName); 
                Costume.GetCostume(costumeName).PutOn();

                Scene.AddObject(Player);

                Player.Room = GetRoom("Bedroom");
                // Starts the player 65 scaled pixels into the bedroom, standing on the floor's
                // middle line.
                Player.X = Player.Room.StartX + PixGame.PixelScale * 65;
                Player.Y = Player.Room.FloorMid - Player.Height;

                Snowball snowball = new Snowball();
                snowball.Room = GetRoom("Hallway");
                snowball.X = snowball.Room.StartX + PixGame.PixelScale * 20;
                snowball.Y = snowball.Room.FloorMid - snowball.Height;
                Scene.AddObject(snowball);

                Brother brother = new Brother();

                string brotherCostumeName = "Brother";
                PixSaveState.TryGetString("WornCostumeBrother", ref brotherCostumeName);
                Costume.GetCostume(brotherCostumeName).PutOn();

                brother.Room = GetRoom("BedroomBrother");
                brother.X = brother.Room.StartX + PixGame.PixelScale * 20;
                brother.Y = brother.Room.FloorMid - brother.Height;
                Scene.AddObject(brother);

                SetRoom(Player.Room);

                // The opening lines play only once per save and only in the bedroom; the player
                // stays frozen through the chain of four callbacks.
                if (!PixSaveState.HasKey("SaidIntroText") && Player.Room is Bedroom)
                {
                    Player.Freeze();
                    Player.SayText("Halloween. One of my favorite\ntimes of the year.", 5f, () =>
                    {
                        Player.SayText("You are *supposed* to\nmake mischief!", 4f, () =>
                        {
                            Player.SayText("And also there's the candy...", 4f, () =>
                            {
                                Player.SayText("Speaking of candy, we\nneed to get ourselves some!", 5f, () =>
                                {
                                    // The flag is written and saved only after the last line, so
                                    // quitting partway replays the whole monologue next time.
                                    PixSaveState.SetBool("SaidIntroText", true);
                                    Player.Unfreeze();
                                    brother.StartWander();

                                    PixSaveState.Save();
                                });
                            });
                        });
                    });
                }
                else
                {
                    brother.StartWander();
                }

                // Requests a relayout after the docks and buttons below change their visibility.
                PixGame.Instance.UserInterface.NeedLayoutUpdate = true;

                CameraFocusEntity = Player;

                if (inputButtonDock != null) inputButtonDock.Visible = true;
                if (menuButton != null) menuButton.Visible = true;
                if (skipIntroButton != null) skipIntroButton.Visible = false;

                FadeIn(1.0f);
            }

            // Snaps the camera to its target this frame instead of easing there from its previous
            // position.
            MoveCameraInstantly = true;
            UpdateCamera();
        }

        public override void Stop()
        {
            base.Stop();
            // Only the tracking list is cleared; the next Start rebuilds everything else.
            kids.Clear();
        }

        private void AddRooms()
        {
            //***********Top Street
            //Right Street
            AddRoom("FrontStreetRight", new FrontStreetRight());

            //Left Street
            AddRoom("FrontStreetLeft", new FrontStreetLeft());

            //Derelict Street
            AddRoom("FrontStreetDerelict", new FrontStreetDerelict());

            //Outside House 0
            AddRoom("FrontYardToStreet", new OutsideRoom("HouseFront", -2, 0, "CurbToStreetLeft"));

            //Outside House 1
            FrontYard frontYard = new FrontYard();
            AddRoom("FrontYard", frontYard);

            //House
            HomeGate homeGate = new HomeGate();
            // The home gate lets only the player through, and only once the pumpkin's container is
            // an EndTable, the player wears something other than "Girl" and the brother wears
            // something other than "Brother". The player is told about the first check that fails.
            AddGate(GetRoom("FrontStreetRight"), homeGate, PixGame.PixelScale * 95, 0, GetRoom("FrontYard"), new SideGate()
            {
                OpenAction = entity =>
                {
                    if (!(entity is AdventurePlayer))
                    {
                        return false;
                    }
                    if(!(Pumpkin.Instance.Container is EndTable))
                    {
                        Player.SayText("I should put the pumpkin on the table\nlike Mom asked me to.");
                        return false;
                    }
                    else if (Player.Costume.Name == "Girl")
                    {
                        Player.SayText("It doesn't make sense\nto go trick-or-treating\nwithout a costume...");
                        return false;
                    }
                    else if(Brother.Instance.Costume.Name == "Brother")
                    {
                        Player.SayText("I need a costume for\nmy brother as well.");
                        return false;
                    }

                    return true;
                }
            });

            // A saved "NoTrespassing" key puts the sign back on the house, 2 scaled pixels right
            // of the home gate, with gravity off so it stays there.
            if (PixSaveState.HasKey("NoTrespassing"))
            {
                NoTrespassingSign nts = new NoTrespassingSign();
                nts.Gravity = 0;
                nts.X = homeGate.X + PixGame.PixelScale * 2;
                nts.Y = homeGate.Y;

                GetRoom("FrontStreetRight").AddObject(nts);

                nts.OnHouse = true;
            }

            //Right
            AddRoom("FrontStreetFarRight", new OutsideRoom("FrontStreet", 1, 0, "CurbToStreetRight"));

            //Left
            AddRoom("FrontStreetFarLeft", new OutsideRoom("FrontStreet", -3, 0, "CurbToStreetLeft"));

            //Outside House 1
            AddRoom("PeabodyFrontYard", new PeabodyFrontYard());

            //Peabody
            Room outsideRoom = GetRoom("FrontStreetRight");

            // Gates to each house's front yard sit at a scaled x offset from the street room's
            // start; the two sides can share a colour.
            AddGate(outsideRoom, new NeighborGate() { Color = new PixColor(107, 155, 214) }, PixGame.PixelScale * 26, 0, GetRoom("PeabodyFrontYard"), new SideGate() { Color = new PixColor(107, 155, 214) });

            AddRoom("PeabodyFrontStreet", new OutsideRoom("Peabody", -1, 0, "CurbToStreetLeft"));
            AddRoom("PeabodyFrontUpstairs", new OutsideRoom("Peabody", 0, -1, "PeabodyFrontUpstairs"));
            AddRoom("PeabodySide", new OutsideRoom("Peabody", 1, 0, "PeabodySide"));
            AddRoom("PeabodySideUpstairs", new OutsideRoom("Peabody", 1, -1, "PeabodySideUpstairs"));

            //Outside House 1
            AddRoom("FrontYardNeighbor1", new Neighbor1FrontYard());

            //Neighbor 1's house
            AddGate(GetRoom("FrontStreetLeft"), new NeighborGate(), PixGame.PixelScale * 105, 0, GetRoom("FrontYardNeighbor1"), new SideGate());

            AddRoom("FrontStreetNeighbor1", new OutsideRoom("Neighbor1", -1, 0, "CurbToStreetLeft"));
            AddRoom("Neighbor1FrontUpstairs", new OutsideRoom("Neighbor1", 0, -1, "Neighbor1FrontUpstairs"));
            AddRoom("Neighbor1Side", new OutsideRoom("Neighbor1", 1, 0, "Neighbor1Side"));
            AddRoom("Neighbor1SideUpstairs", new OutsideRoom("Neighbor1", 1, -1, "Neighbor1SideUpstairs"));

            //Treehouse
            AddRoom("Treehouse", new Treehouse());
            Door treehouseOutsideDoor = new Door("TreehouseDoor");
            AddDoor(GetRoom("FrontYardNeighbor1"), treehouseOutsideDoor, PixGame.PixelScale * 36, -PixGame.PixelScale * 20,
                GetRoom("Treehouse"), new Door("TreehouseDoor"), PixGame.PixelScale * 26, 0, "Ladder", "Ladder");
            treehouseOutsideDoor.DoorEntityYOffset = PixGame.PixelScale;

            // The ladder door gets forced movement bounds, from 26 to 72 scaled pixels past the
            // yard's start.
            treehouseOutsideDoor.ForceStartMoveX = GetRoom("FrontYardNeighbor1").StartX + PixGame.PixelScale * 26;
            treehouseOutsideDoor.ForceEndMoveX = GetRoom("FrontYardNeighbor1").StartX + PixGame.PixelScale * 72;

            //Outside House 2
            AddRoom("FrontYardNeighbor2", new Neighbor2FrontYard());

            //Neighbor2's House
            outsideRoom = GetRoom("FrontStreetLeft");
            AddGate(outsideRoom, new NeighborGate() { Color = new PixColor(55, 55, 55) }, PixGame.PixelScale * 36, 0, GetRoom("FrontYardNeighbor2"),
                new SideGate() {
                    OpenAction = (entity) =>
                    {
                        // Any other entity, or a player carrying anything but the hay bale, may
                        // pass.
                        if (entity is Player)
                        {
                            if((entity as Player).Item is SturdyHayBale)
                            {
                                Player.SayText("Not while I'm carrying\nthis hay bale!");
                                return false;
                            }
                        }
                        return true;
                    }
                });

            AddRoom("FrontStreetNeighbor2", new OutsideRoom("Neighbor2", -1, 0, "CurbToStreetLeft"));
            AddRoom("Neighbor2FrontUpstairs", new OutsideRoom("Neighbor2", 0, -1, "Neighbor2FrontUpstairs"));
            AddRoom("Neighbor2Side", new OutsideRoom("Neighbor2", 1, 0, "Neighbor2Side"));
            AddRoom("Neighbor2SideUpstairs", new OutsideRoom("Neighbor2", 1, -1, "Neighbor2SideUpstairs"));

            //Outside House 3
            AddRoom("DerelictFrontYard", new DerelictFrontYard());

            //Derelict house
            outsideRoom = GetRoom("FrontStreetDerelict");
            AddGate(outsideRoom, new NeighborGate() { Color = new PixColor(87, 122, 122) }, PixGame.PixelScale * 95, 0, GetRoom("DerelictFrontYard"), new SideGate() { Color = new PixColor(87, 122, 122) });

            AddRoom("DerelictFrontStreet", new OutsideRoom("Derelict", -1, 0, "CurbToStreetLeft"));
            AddRoom("DerelictFrontUpstairs", new OutsideRoom("Derelict", 0, -1, "DerelictFrontUpstairs"));
            AddRoom("DerelictSide", new OutsideRoom("Derelict", 1, 0, "DerelictSide"));
            AddRoom("DerelictSideUpstairs", new OutsideRoom("Derelict", 1, -1, "DerelictSideUpstairs"));

            //***********Downstairs

            //Living Room - Downstairs Floor 0
            LivingRoom livingRoom = new LivingRoom();
            AddRoom("LivingRoom", livingRoom);

            //Outside -> Front Door - Downstairs Floor 0
            AddSideDoor(new SideDoor()
            {
                OpenAction = (entity) =>
                {
                    // Once "PumpkinOnTable" is saved, the door opens for anyone. Before that,
                    // non-players are blocked and a player coming from the front yard may enter.
                    // Leaving requires a carved pumpkin: fewer than 4 carved pixels draws a
                    // grumble but still opens, and an uncarved pumpkin gets a request and stays
                    // shut.
                    if (PixSaveState.HasKey("PumpkinOnTable")) return true;
                    if (!(entity is Player)) return false;
                    if (this.Player.Room is FrontYard) return true;

                    if (Pumpkin.Instance.IsCarved)
                    {
                        if(Pumpkin.Instance.NumCarvedPixels < 4)
                        {
                            MomInLayZBoy.Instance.SayText("Pretty minimal carving job,\nbut ok...");
                        }
                        else
                        {
                            MomInLayZBoy.Instance.SayText("Nice carving job!\nJust put it on the table outside.");
                        }

                        return true;
                    }
                    else
                    {
                        MomInLayZBoy.Instance.SayText("Before you go trick-or-treating,\ncan you carve the pumpkin and\nput it on the table outside?");
                    }

                    return false;
                }
            }, frontYard, livingRoom, PixGame.PixelScale * 2);

            //Kitchen - Downstairs Floor 1
            Kitchen kitchen = new Kitchen();
            AddRoom("Kitchen", kitchen);
            AddSideDoor(new SideDoor(), livingRoom, kitchen);

            //Hallway - Upstairs Floor 1
            Hallway hallway = new Hallway();
            AddRoom("Hallway", hallway);
            AddDoor(kitchen, new StairsUp(), PixGame.PixelScale * 11, 0, hallway, new StairsDown(), PixGame.PixelScale * 25, 0, "Ladder", "Ladder");

            //Dining Room - Downstairs Floor 1
            DiningRoom diningRoom = new DiningRoom();
            AddRoom("DiningRoom", diningRoom);
            AddSideDoor(new SideDoor(), kitchen, diningRoom);

            //Roof Right - Upstairs Floor 2
            AtticRight atticRight = new AtticRight();
            AddRoom("RoofRight", atticRight);

            //Roof Left - Upstairs Floor 2
            AtticLeft atticLeft = new AtticLeft();
            AddRoom("RoofLeft", atticLeft);

            //Porch
            Porch outsidePorch = new Porch();
            AddRoom("Porch", outsidePorch);
            AddDoorToFlipside(livingRoom, new Door(), PixGame.PixelScale * 100, 0, outsidePorch, new Door(), "OpenDoor");

            //Garage
            Garage garage = new Garage();
            AddRoom("Garage", garage);
            AddSideDoor(new SideDoor(), garage, outsidePorch);

            //Backyard
            Backyard backyard = new Backyard();
            AddRoom("Backyard", backyard);

            //Bedroom
            Bedroom bedRoom = new Bedroom();
            AddRoom("Bedroom", bedRoom);
            AddSideDoor(new SideDoor(), bedRoom, hallway);

            //Bedroom Brother
            BedroomBrother bedRoomBrother = new BedroomBrother();
            AddRoom("BedroomBrother", bedRoomBrother);
            AddDoorToFlipside(hallway, new Door(), PixGame.PixelScale * 45, 0, bedRoomBrother, new Door(), "OpenDoor");

            //Bedroom Parents
            BedroomParents bedRoomParents = new BedroomParents();
            AddRoom("BedroomParents", bedRoomParents);
            AddSideDoor(new SideDoor(), hallway, bedRoomParents);

            //Wall outside back
            WallOutsideBack wallOutsideBack = new WallOutsideBack();
            AddRoom("WallOutsideBack", wallOutsideBack);
            AddRoom("WallOutsideFront", new OutsideRoom("HouseBack", 0, -1, "HouseWallFront"));
            AddRoom("FrontFromBehind", new OutsideRoom("HouseBack", 1, 0, "FrontYard"));
            // Unlike its neighbours, this room's offsets are passed as a room width and a pixel
            // amount rather than small grid steps.
            AddRoom("RoofOutsideBack", new OutsideRoom("HouseBack", -Room.RoomWidth, PixGame.PixelScale * -77, "RoofOutsideBack"));
            AddRoom("RoofOutsideFront", new OutsideRoom("HouseBack", 0, -2, "RoofOutsideFront"));

            //Back room front
            BackRoomFront backRoomFront = new BackRoomFront();
            AddRoom("BackRoomFront", backRoomFront);
            AddSideDoor(new SideDoor(), diningRoom, backRoomFront);

            //Back yard front
            AddRoom("BackerYardFront", new BackerYardFront());

            //Back yard Underground
            AddRoom("BackerYardUnderground", new OutsideRoom("HouseFront", 4, 1, "Underground"));

            //Back room back
            BackRoomBack backRoomBack = new BackRoomBack();
            AddRoom("BackRoomBack", backRoomBack);

            //Back yard back
            AddRoom("BackerYardBack", new OutsideRoom("HouseBack", -4, 0, "FrontYard"));

            AddDoorToFlipside(backRoomFront, new Door(), PixGame.PixelScale * 10, 0, backRoomBack, new Door(), "OpenDoor");

            //Basement room
            BackRoomBasement backRoomBasement = new BackRoomBasement();
            AddRoom("BackRoomBasement", backRoomBasement);
            AddDoor(backRoomFront, new StairsDown()
            {
                OpenAction = entity =>
                {
                    // In trial mode the basement stairs refuse everyone; only the player also gets
                    // the upsell message.
                    if(PixGame.Instance.IsTrialMode)
                    {
                        if(entity is AdventurePlayer)
                        {
                            ShowUpsell(entity, "Uh oh, you can't go down there");
                        }

                        return false;
                    }

                    return true;
                }
            }, PixGame.PixelScale * 30, 0, backRoomBasement, new StairsUp(), PixGame.PixelScale * 10, 0, "Ladder", "Ladder");

            //Laundry room
            LaundryRoom laundryRoom = new LaundryRoom();
            AddRoom("LaundryRoom", laundryRoom);
            AddSideDoor(new SideDoor(), laundryRoom, backRoomBasement);

            //Underground
            AddRoom("Underground", new OutsideRoom("HouseFront", 1, 1, "Underground"));

            //Clouds in the sky
            float minX = frontYard.StartX - Room.RoomWidth;
            float maxX = diningRoom.EndX + Room.RoomWidth;

            float cloudX = minX;
            float bgLayer = 0.99f;

            while (cloudX < maxX)
            {
                Cloud cloud = new Cloud();
                cloud.Depth = bgLayer;
                cloud.X = cloudX;
                cloud.MinX = minX;
                cloud.MaxX = maxX;
                // Heights start at -15 scaled pixels and move down by a random whole number of
                // scaled pixels.
                cloud.Y = (-15 + PixGameBase.Random.Next(20)) * PixGame.PixelScale;
                cloud.DX = 2f + PixGameBase.Random.Next() * 2.5f * PixGame.PixelScale;

                Scene.AddObject(cloud);

                // Spacing is half a room width plus a random fraction of a room width.
                cloudX += Room.RoomWidth * (0.5f + PixGameBase.Random.Next() * 0.5f);
                // Each cloud gets a slightly larger depth, starting at 0.99, so no two share a
                // layer.
                bgLayer += 0.0001f;
            }
        }

        private void AddWardrobeCreatedItems()
        {
            // Dropped items start 40 scaled pixels in and step 5 per item, e.g. two failed items
            // land at 40 and 45 times PixelScale.
            itemOffset = PixGame.PixelScale * 40;

            AddWardrobeCreatedItem(new BlackHat());
            AddWardrobeCreatedItem(new ShortBlackCape());
            AddWardrobeCreatedItem(new BigMetalicBox());
            AddWardrobeCreatedItem(new SmallMetalicBox());
            AddWardrobeCreatedItem(new MetalicBoxes());
            AddWardrobeCreatedItem(new MetalicBoxWithEyes());
            AddWardrobeCreatedItem(new MetalicBoxesWithEyes());
            AddWardrobeCreatedItem(new SmallBoxWithEyes());
            AddWardrobeCreatedItem(new WaterPistol());
        }

        private void AddWardrobeCreatedItem(InventoryItem item)
        {
            // An item is restored if the save says it was in the wardrobe or had been created;
            // otherwise it doesn't exist yet.
            if (PixSaveState.HasKey("InWardrobe" + item.Name) || PixSaveState.HasKey("Created" + item.Name))
            {
                // If the wardrobe won't take it, its wardrobe flag is deleted and it is placed on
                // the bedroom floor instead, so it isn't retried next load.
                if(!Wardrobe.Instance.AddItem(item, true))
                {
                    PixSaveState.DeleteKey("InWardrobe" + item.Name);
                    GetRoom("Bedroom").AddObject(item, itemOffset, GetRoom("Bedroom").FloorMid);
                    itemOffset += PixGame.PixelScale * 5;
                }
            }
        }

        public void AddLight(string lightGroup, RectangularLight light)
        {
            // Creates a group's list the first time a light is added under that name.
            if (!Lights.ContainsKey(lightGroup))
            {
                Lights[lightGroup] = new List<RectangularLight>();
            }

            Lights[lightGroup].Add(light);
        }

        public void TurnOffLights(string lightGroup)
        {
            // Throws if the group was never registered through AddLight.
            foreach (RectangularLight light in Lights[lightGroup])
            {
                light.IsLit = true;
            }
        }

        public void CheckLights()
        {
            int count;
            foreach (string lightGroup in Lights.Keys)
            {
                count = 0;
                // count is reset before each lookup, so a group with no saved visits reads as 0
                // rather than the previous group's value; only exactly 3 visits triggers
                // TurnOffLights.
                PixSaveState.TryGetInt(lightGroup + "NumVisits", ref count);

                if (count == 3)
                {
                    TurnOffLights(lightGroup);
                }
            }
        }

        /// <summary>
        /// Links an outside gate to the entrance of a yard. Both doors transport instantly and
        /// point at each other through OtherDoor. The outside door goes xOffset past the outside
        /// room's start on its back floor line, plus yOffset. The inside door sits at the inside
        /// room's start on its front floor, and the inside room's move start is pushed 2 scaled
        /// pixels in.
        /// </summary>
        protected void AddGate(Room outsideRoom, Door outsideDoor, float xOffset, float yOffset, Room insideRoom, Door insideDoor)
        {
            outsideDoor.InstantTransport = true;
            outsideDoor.X = outsideRoom.StartX + xOffset;
            outsideDoor.DoorEntityYOffset = PixGame.PixelScale;
            outsideRoom.AddObject(outsideDoor, outsideRoom.FloorBack + yOffset);

            insideDoor.InstantTransport = true;
            insideDoor.Depth = 0.1f;
            insideDoor.X = insideRoom.StartX;
            insideDoor.DoorEntityYOffset = PixGame.PixelScale * -1;
            insideDoor.DoorEntityXOffset = PixGame.PixelScale * 2;
            insideRoom.StartMoveX = insideRoom.StartX + PixGame.PixelScale * 2;
            insideRoom.AddObject(insideDoor, insideRoom.FloorFront);

            outsideDoor.OtherDoor = insideDoor;
            insideDoor.OtherDoor = outsideDoor;
        }

        public void ShowRecordUI()
        {
            recordUI.Visible = true;
            // A relayout is requested only when showing, so the newly visible panel gets
            // positioned.
            PixGame.Instance.UserInterface.NeedLayoutUpdate = true;
        }

        public void HideRecordUI()
        {
            recordUI.Visible = false;
        }

        public override void TextWasSaid(Speaker speaker, string text)
        {
            base.TextWasSaid(speaker, text);
            // Runs after the base handling so the record panel sees every spoken line as well.
            recordUI.TextWasSaid(speaker, text);
        }

        #region Da Kidz

        /// <summary>
        /// Spawns numKids kids just off one end of the street: dir above 0 starts 50 scaled pixels
        /// left of "FrontStreetFarLeft" walking right, and dir below 0 starts 50 right of
        /// "FrontStreetFarRight" walking left. Each kid steps a body width plus a random gap
        /// further back in the walking direction.
        /// </summary>
        private void AddKidGroup(int numKids, float dir)
        {
            float groupX = GetRoom("FrontStreetFarLeft").StartX - PixGame.PixelScale * 50;

            if (dir < 0)
            {
                groupX = GetRoom("FrontStreetFarRight").EndX + PixGame.PixelScale * 50;
            }

            Dictionary<string, bool> costumeNames = new Dictionary<string, bool>();
            string costumeName;

            float depth = 0.2f;

            for (int i = 0; i < numKids; i++)
            {
                costumeName = null;

                // Draws again until the name is unused in this group, so numKids must not exceed
                // the number of distinct names Kid.GetCostume can return.
                while (costumeName == null || costumeNames.ContainsKey(costumeName))
                {
                    costumeName = Kid.GetCostume();
                }

                costumeNames[costumeName] = true;

                Kid kid = new Kid(costumeName);
                kid.Room = GetRoom("FrontStreetFarLeft");
                kid.X = groupX;
                kid.Y = kid.Room.FloorMid - kid.Height;
                // Gravity is off, so the kid stays at floor level while it walks.
                kid.Gravity = 0;
                groupX += dir * (kid.Width + PixGameBase.Random.Next() * PixGame.PixelScale * 3);

                kid.DX = dir * PixGame.PixelScale * (15f + PixGameBase.Random.Next());
                kid.Animation.PlaySequence(dir > 0 ? "WalkRight" : "WalkLeft");
                kid.Animation.RandomizeFrame();
                // Depth drops 0.001 for every kid already tracked, e.g. with two kids listed the
                // next one gets 0.198, so walkers don't share a layer.
                kid.Depth = depth - kids.Count * 0.001f;

                Scene.AddObject(kid);
                kids.Add(kid);
            }
        }

        /// <summary>
        /// Once the last kid is removed, the next Update spawns a fresh group unless groups are
        /// suppressed.
        /// </summary>
        public void RemoveKid(Kid kid)
        {
            kids.Remove(kid);
        }

        #endregion

        public void EndGame()
        {
            // The sequence is added to the scene before it starts, the same order Start uses for
            // the intro.
            Scene.AddObject(endSequence);
            endSequence.Start();
        }

        public void ShowCreditInterrupt()
        {
            // Pauses first; "Close" resumes the game, while "Main Menu" opens the pause menu
            // without resuming.
            PixGame.Instance.PauseGame();
            ShowPopup("Thanks for playing!\n\nIf you haven't already, be sure\nto check out our other games!", new DialogInput[]
            {
                new DialogInput()
                {
                    Text = "Close",
                    ButtonName = "ContinueOrBack",
                    Action = PixGame.Instance.ResumeGame,
                    CloseOnInput = true
                },
                new DialogInput()
                {
                    Text = "Main Menu",
                    ButtonName = "VisitWebsite",
                    CloseOnInput = true,
                    Action = AdventureGame.Instance.ShowPauseMenu
                }
            });
        }

        public void ShowGameOver()
        {
            ShowPopup("Thanks for playing!\n\nIf you haven't already, be sure\nto check out our other games!", new DialogInput[]
            {
                new DialogInput()
                {
                    Text = "Main Menu",
                    ButtonName = "ContinueOrBack",
                    CloseOnInput = false,
                    Action = AdventureGame.Instance.ShowPauseMenu
                }
            });
        }

        public override void Update(float secondsElapsed)
        {
            if (InIntro)
            {
                // Before press-start, the first input only reveals the skip button. During
                // press-start, any input switches straight to the "InGame" state with the music
                // fading out.
                if (InputManager.GetInitialInput())   //Some button needs to be pressed
                {
                    if (inPressStart)
                    {
                        skipIntroButton.Visible = false;

                        PixGame.Instance.PlayBackgroundMusic(null, 0.5f, 0.5f);
                        PixGame.Instance.SetGameState("InGame");
                    }
                    else
                    {
                        if (skipIntroButton != null)
                        {
                            skipIntroButton.Visible = true;
                            PixGame.Instance.UserInterface.NeedLayoutUpdate = true;
                        }
                    }
                }
                else if(skipIntroButton.Visible && InputManager.WasClicked("SkipIntro"))
                {
                    skipIntroButton.Visible = false;

                    PixGame.Instance.PlayBackgroundMusic(null, 0.5f, 0.5f);
                    PixGame.Instance.SetGameState("InGame");
                }
                // Pressed input is cleared every intro frame so intro presses don't reach the base
                // update or gameplay.
                InputManager.ClearPressed();
            }

            base.Update(secondsElapsed);

            if (!supressKidGroups && kids.Count == 0)
            {
                // Keeps the street busy: each new group has two plus a random number of kids and a
                // random direction.
                AddKidGroup(2 + PixGameBase.Random.Next(2), PixGameBase.Random.Next() < 0.5 ? 1 : -1);
            }
        }
    }
}
