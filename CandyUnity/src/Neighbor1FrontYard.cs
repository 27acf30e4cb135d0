/*
 * Sets up the first neighbor's front yard as an outdoor room, with all scenery and interactive
 * objects placed in the constructor at multiples of the pixel scale. The doorbell holds a six-step
 * scripted sequence: it freezes the player, walks them to the door, spawns the neighbor, runs the
 * trick-or-treat exchange, waits for the candy handout, then removes the neighbor and unfreezes
 * the player. The neighborMan field is the state those steps share. The magazine is placed only
 * while the save state lacks a given key.
 */
using Microsoft.Xna.Framework;
using AdventureLib;
using PixelEngine;

namespace Candy
{
    public class Neighbor1FrontYard : OutsideRoom
    {
        /// <summary>
        /// Null until the doorbell sequence's second step creates it; the later steps dereference
        /// it, so they depend on that step order. Each ring builds a fresh instance.
        /// </summary>
        NeighborMan neighborMan;

        public float NextYardGroundLevel { get; private set; }

        public HangingBand Hanger { get; private set; }

        public Neighbor1FrontYard()
            : base("Neighbor1", 0, 0, "Neighbor1FrontYard")
        {
            // Sits four scaled pixels above the room's bottom edge; the fence is placed on this
            // line.
            NextYardGroundLevel = EndY - PixGame.PixelScale * 4;

            // Stops movement (6 - 1) = 5 scaled pixels short of the room's right edge.
            EndMoveX = EndX - (6 - 1) * PixGame.PixelScale;

            // lights
            AddLight("Neighbor1", new RectangularLight(
                StartX + PixGame.PixelScale * 106, StartY + PixGame.PixelScale * 27,
                PixGame.PixelScale * 6, PixGame.PixelScale * 5));

            // Same width and height as the first light, starting at y 33. The first light covers y
            // 27 to 32, so the two stack with no overlap.
            AddLight("Neighbor1", new RectangularLight(
                StartX + PixGame.PixelScale * 106, StartY + PixGame.PixelScale * 33,
                PixGame.PixelScale * 6, PixGame.PixelScale * 5));       

            Fence fence = new Fence("FrontFence", 12);
            fence.Depth = 0.91f;
            fence.DrawEnd = false;
            AddObject(
                fence, 
                0, NextYardGroundLevel);

            SimpleObject treeHouse = new SimpleObject("Treehouse");
            treeHouse.Scale = PixGame.PixelScale;
            treeHouse.Depth = 0.905f;
            AddObject(treeHouse, 
                PixGame.PixelScale * 22, FloorMid);

            SimpleObject treeHouseFG = new SimpleObject("TreehouseFG");
            treeHouseFG.Scale = PixGame.PixelScale;
            // The two treehouse sprites get very different depths so the second one, offset 21
            // pixels right and 18 up, sorts on a separate layer from the first.
            treeHouseFG.Depth = 0.06f;
            AddObject(treeHouseFG,
                PixGame.PixelScale * 43, FloorMid - PixGame.PixelScale * 18);

            // ladder
            var ladder = new Ladder();
            ladder.TopOffset = PixGame.PixelScale * 14;
            // The walkable span at the ladder's top runs from 26 to 72 scaled pixels. It begins at
            // the ladder's own x offset of 26.
            ladder.TopStartMoveX = StartX + 26 * PixGame.PixelScale;
            ladder.TopEndMoveX = StartX + 72 * PixGame.PixelScale;
            AddObject(ladder, 
                PixGame.PixelScale * 26, FloorMid);

            Hanger = new HangingBand();
            Hanger.EquilibriumLength = PixGame.PixelScale * 8;
            Hanger.X = StartX + PixGame.PixelScale * 58;
            // The band is positioned through X and Y, adding StartX itself, and then added without
            // offsets, unlike the other objects.
            Hanger.Y = FloorBack - PixGame.PixelScale * 35;
            AddObject(Hanger);

            AddObject(new PumpkinDecoration("PumpkinMediumWide", "PumpkinCarvingMediumWide1"),
               PixGame.PixelScale * 60, FloorMid);

            var saber = new Saber();
            AddObject(saber,
                PixGame.PixelScale * 69, FloorMid);
            // Set after AddObject, three scaled pixels above FloorMid.
            saber.FloorLevel = FloorMid - PixGame.PixelScale * 3;

            // neighbor man
            SimpleObject neighborPorch = new SimpleObject("DoorGreenTrim");
            AddObject(neighborPorch,
                PixGame.PixelScale * 89, FloorBack);

            var doorbell = new CandyDoorbell("Neighbor1", "WallSwitch");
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

                                // The target x of 84 matches the doorbell's offset. On arrival the
                                // callback turns the player to face right. The step still lasts a
                                // fixed two seconds.
                                InGame.Instance.Player.GoToX(StartX + 84 * PixGame.PixelScale, () =>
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
                            neighborMan = new NeighborMan();

                            AddObject(neighborMan, 
                                PixGame.PixelScale * 92, FloorMid);

                                neighborMan.PlaySound("OpenDoor");
                        },

                        StepLengthSeconds = 1f
                    },
                    new SequenceStep()
                    { 
                        StartAction = () =>
                        {
                            InGame.Instance.Player.GoToX(neighborMan.MidX - PixGame.PixelScale * 10);
                            InGame.Instance.Player.SayText("Trick or Treat!");
                        },

                        StepLengthSeconds = 3f
                    },
                    new SequenceStep()
                    { 
                        StartAction = () =>
                        {
                            // This step has no length, so it ends only when FinishCheck sees the
                            // neighbor is no longer busy.
                            neighborMan.GiveCandy();
                        },

                        FinishCheck = (ScriptedSequence sequence) =>
                        {
                            return !neighborMan.Busy;
                        }
                    },
                    new SequenceStep()
                    { 
                        StartAction = () =>
                        {
                            neighborMan.Animation.PlaySequence("Wait");
                            neighborMan.SayText("Bye, now!");
                        },

                        StepLengthSeconds = 2f
                    },
                    new SequenceStep()
                    { 
                        StartAction = () =>
                        {
                                neighborMan.PlaySound("OpenDoor");
                                // Removing the neighbor means the next ring adds a new one rather
                                // than reusing this instance.
                                RemoveObject(neighborMan);
                            InGame.Instance.Player.Unfreeze();
                        }
                    }
                }
            };

            AddObject(doorbell,
                PixGame.PixelScale * 84, FloorBack - PixGame.PixelScale * 7);

            var magStack = new MagazineStack();
            AddObject(magStack,
                PixGame.PixelScale * 111, FloorMid);

            // dad's magazine
            if (!PixSaveState.HasKey("GaveDadMagazine"))
            {
                // Runs only when the save key is absent.
                AddItemToContainer(new FishingMag(), magStack);
            }
        }
    }
}
