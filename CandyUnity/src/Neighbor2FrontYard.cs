/*
 * Builds the second neighbor's yard with a fence, a bush, a scarecrow holding a cowboy hat, hay
 * bales, pumpkins, a side door and a doorbell. The doorbell carries a scripted trick-or-treat
 * sequence in which the neighbor lady appears, gives candy and leaves. Two crows sit above the
 * scarecrow during the intro, or while the save says they came and were not yet driven off.
 * AttractCrows has them take a lure object and fly away, and it saves that outcome.
 */
using AdventureLib;
using PixelEngine;
using Microsoft.Xna.Framework;

namespace Candy {
    public class Neighbor2FrontYard : OutsideRoom {
        public float NextYardGroundLevel { get; private set; }
        private NeighborLady neighborLady;
        private CandyDoorbell neighbor2DoorBell;
        public bool HasCrows { get; private set; }
        public Crow Crow1 { get; private set; }
        public Crow Crow2 { get; private set; }

        public int NumVisits {
            get { return neighbor2DoorBell.NumVisits; }
        }

        public Neighbor2FrontYard()
            : base("Neighbor2", 0, 0, "Neighbor2FrontYard") {
            // The fence stands 4 scaled pixels above EndY rather than on a floor line. EndMoveX
            // stops the player 4 scaled pixels short of the right edge.
            NextYardGroundLevel = EndY - PixGame.PixelScale * 4;
            EndMoveX = EndX - PixGame.PixelScale * 4;

            Fence frontFence;
            frontFence = new Fence("FrontFence", 18);
            frontFence.Depth = 0.91f;
            frontFence.DrawEnd = false;

            SimpleObject frontBushHalf = new SimpleObject("FallBushHalf");
            frontBushHalf.Depth = 0.88f;
            AddObject(frontBushHalf, PixGame.PixelScale * 108, FloorBack);

            AddObject(frontFence, 0, NextYardGroundLevel);

            ScareCrow scareCrow = new ScareCrow();
            AddObject(scareCrow, PixGame.PixelScale * 49, FloorMid);
            AddItemToContainer(new CowboyHat(), scareCrow);

            // When called from here, AddCrows only sees objects added above this point, so the hay
            // bales and pumpkins below are never moved.
            if ((PixSaveState.HasKey("HaveCrows") && !PixSaveState.HasKey("GotRidOfCrows")) || InGame.Instance.InIntro) {
                AddCrows();
            }

            // Main house items
            InteractableEntity hayBale = new InteractableEntity("HayBale");
            hayBale.Name = "Hay Bale";
            hayBale.LookAtString = "There's a jack-o-lantern on it.";
            hayBale.Depth = 0.58f;
            AddObject(hayBale, PixGame.PixelScale * 34, FloorMid);

            PumpkinDecoration pumpkin = new PumpkinDecoration("PumpkinSmall", "PumpkinCarvingSmall2");
            pumpkin.Depth = 0.59f;
            AddObject(pumpkin, PixGame.PixelScale * 36, FloorMid - PixGame.PixelScale * 5);

            AddObject(new PumpkinDecoration("PumpkinMediumTall", "PumpkinCarvingMediumTall1"), PixGame.PixelScale * 62, FloorMid);

            SturdyHayBale sturdyHayBale = new SturdyHayBale();
            AddObject(sturdyHayBale, PixGame.PixelScale * 70, FloorMid);
            sturdyHayBale.Depth = 0.4f;

            AddObject(new SimpleObject("SideDoorTealTrim"), PixGame.PixelScale * 106, FloorMid);

            neighbor2DoorBell = new CandyDoorbell("Neighbor2", "WallSwitchSideView");
            neighbor2DoorBell.CandySequence = new ScriptedSequence();
            // Steps run in order, and neighborLady is created only in the second step, so every
            // later step depends on that order. Timed steps end after StepLengthSeconds, while the
            // candy step uses FinishCheck and waits until the lady is no longer Busy.
            neighbor2DoorBell.CandySequence.Steps = new SequenceStep[] {
                new SequenceStep() {
                    StartAction = () => {
                        // The player stays frozen until the last step. They are first walked to 28
                        // scaled pixels left of the bell and then turned to face right on arrival.
                        InGame.Instance.Player.Freeze();
                        InGame.Instance.Player.GoToX(neighbor2DoorBell.X - PixGame.PixelScale * 28, () => {
                            InGame.Instance.Player.Animation.PlaySequence("WalkRight");
                        });
                    },
                    StepLengthSeconds = 2
                },
                new SequenceStep() {
                    StartAction = () => {
                        neighborLady = new NeighborLady();
                        AddObject(neighborLady, PixGame.PixelScale * 100, FloorMid);
                        neighborLady.PlaySound("OpenDoor");
                    },
                    StepLengthSeconds = 1
                },
                new SequenceStep() {
                    StartAction = () => {
                        InGame.Instance.Player.GoToX(neighborLady.MidX - PixGame.PixelScale * 9);
                        InGame.Instance.Player.SayText("Trick or Treat!");
                    },
                    StepLengthSeconds = 4
                },
                new SequenceStep() {
                    StartAction = () => {
                        neighborLady.GiveCandy();
                    },
                    FinishCheck = (ScriptedSequence sequence) => {
                        return !neighborLady.Busy;
                    }
                },
                new SequenceStep() {
                    StartAction = () => {
                        neighborLady.Animation.PlaySequence("Wait");
                        neighborLady.SayText("Good-Bye!");
                    },
                    StepLengthSeconds = 1
                },
                new SequenceStep() {
                    StartAction = () => {
                        neighborLady.PlaySound("OpenDoor");
                        // The lady is removed at the end of each run, and step two builds a new
                        // one the next time.
                        RemoveObject(neighborLady);
                        InGame.Instance.Player.Unfreeze();
                    }
                },
            };
            AddObject(neighbor2DoorBell, PixGame.PixelScale * 119, FloorMid - PixGame.PixelScale * 6);
        }

        public void AddCrows() {
            Crow1 = new Crow();
            Crow1.IsAgressive = true;
            Crow1.Depth = 0.351f;
            // The -84 offset is in raw pixels, not scaled ones. Crow1, the aggressive one, gets a
            // slightly higher depth than Crow2.
            AddObject(Crow1, PixGame.PixelScale * 49, FloorMid - 84);
            Crow2 = new Crow();
            Crow2.Depth = 0.35f;
            AddObject(Crow2, PixGame.PixelScale * 59, FloorMid - 84);

            // Move loose items out of their way
            float newX = StartX + PixGame.PixelScale * 10;
            // Loose items outside any container, except the sturdy hay bale, are moved to the
            // left. The first goes to StartX plus 10 scaled pixels and each next one 5 more, until
            // newX is no longer below PixelScale*40; after that, every remaining item shares that
            // spot.
            foreach (RoomObject o in RoomObjects) {
                if (o is InventoryItem && !(o is SturdyHayBale) && (o as InventoryItem).Container == null) {
                    o.X = newX;
                    if (newX < PixGame.PixelScale * 40) {
                        newX += PixGame.PixelScale * 5;
                    }
                }
            }

            HasCrows = true;
        }

        public void AttractCrows(RoomObject attractEntity) {
            // Crows are distracted!
            if (HasCrows) {
                InGame.Instance.Player.Unfreeze();
                PixSaveState.SetBool("GotRidOfCrows", true);
                PixSaveState.Save();
                if (AppStore.AchievementInterface != null) AppStore.AchievementInterface.AwardAchievement("GotRidOfCrows");
                HasCrows = false;

                // Crow 1 grabs the entity and flies away
                Crow1.Caw();
                // When Crow1 reaches the object, it grabs it and starts a flight to the upper
                // right. The rest of this callback runs immediately, moving both crows and the
                // object from the room to the scene. The flight's end callback later removes all
                // three from the scene.
                Crow1.FlyToTarget(attractEntity, () => {
                    Crow1.GrabObject(attractEntity);
                    Crow1.FlyTo(new Vector2(1500f, -750f), () => {
                        scene.RemoveObject(Crow1);
                        scene.RemoveObject(Crow2);
                        scene.RemoveObject(attractEntity);
                    });
                    RemoveObject(Crow1);
                    scene.AddObject(Crow1, true);
                    RemoveObject(attractEntity);
                    scene.AddObject(attractEntity, true);
                    RemoveObject(Crow2);
                    scene.AddObject(Crow2, true);
                });

                // Crow 2 flies to the entity and then away
                Crow2.FlyTo(attractEntity.MidPoint, () => {
                    Crow2.FlyTo(new Vector2(1500f, -450f));
                });
            }
        }
    }
}
