/*
 * Runs the living room: lighting that follows the TV, pairs of trick-or-treat kids crossing the
 * front yard, and a scripted run where Mom leaves her chair, fetches candy, answers the door and
 * returns. The kids list is shared by spawning, by the callback that turns kids back, and by both
 * removal methods. New kids spawn only while the list is empty. The seated Mom, the walking Mom
 * and the empty LayZBoy are swapped in and out at the same x of 75 scale units.
 */
using System;
using AdventureLib;
using PixelEngine;
using System.Collections.Generic;

namespace Candy
{
    public class LivingRoom : InsideRoom
    {
        float currentLightLevel = 1, desiredLightLevel = 1;
        MomInLayZBoy momInLazZBoy;
        SimpleObject layZboy;
        Mom mom;
        bool momInMotion;

        public override float LightLevel
        {
            get { return currentLightLevel; }
        }

        HouseCandy houseCandy;
        List<TrickOrTreatKid> kids;

        public bool MomInMotion { get => momInMotion; set => momInMotion = value; }

        public LivingRoom()
            : base("HouseFront", 0, 0, "LivingRoom")
        {
            kids = new List<TrickOrTreatKid>();

            //add room objects
            var window = new InsideWindow();
            window.X = StartX + PixGame.PixelScale * 15;
            window.Y = StartY + PixGame.PixelScale * 22;
            AddObject(window);

            AddObject(new TV(), PixGame.PixelScale * 40, FloorMid);

            AddObject(houseCandy = new HouseCandy(), PixGame.PixelScale * 31, FloorMid);

            momInLazZBoy = new MomInLayZBoy();
            AddObject(momInLazZBoy, PixGame.PixelScale * 75, FloorMid);

            // Mom and the empty LayZBoy are created here but are added only during MomGiveCandy.
            mom = new Mom();

            layZboy = new SimpleObject("LayZBoy");

            PaintingFamily pf = new PaintingFamily();
            pf.X = StartX + PixGame.PixelScale * 50;
            pf.Y = FloorBack - PixGame.PixelScale * 30;
            AddObject(pf);

            var hook = new HangingBand();
            hook.Name = "Hook";
            hook.EquilibriumLength = PixGame.PixelScale * 10;
            hook.X = StartX + PixGame.PixelScale * 10;
            hook.Y = FloorBack - PixGame.PixelScale * 20;
            AddObject(hook);

            // The bat hangs on the hook until BatOnCar is in the save state.
            if (!PixSaveState.HasKey("BatOnCar"))
                hook.AddItem(new Bat(), true);
        }

        /// <summary>
        /// Only drops the kid from the list; the kid stays in the scene.
        /// </summary>
        public void RemoveKid(TrickOrTreatKid kid)
        {
            kids.Remove(kid);
        }

        /// <summary>
        /// Each step starts in the previous step's completion callback, so the chain spans many
        /// updates. MomInMotion is true from the first line until the final callback. The method
        /// does not check MomInMotion before starting.
        /// </summary>
        public void MomGiveCandy()
        {
            MomInMotion = true;
            momInLazZBoy.SayText("", 2, () =>
            {
                momInLazZBoy.DropMask();
                // Swaps the seated Mom for the walking Mom and an empty LayZBoy at the same spot.
                RemoveObject(momInLazZBoy);
                mom.X = StartX + PixGame.PixelScale * 75;
                mom.Y = FloorMid - mom.Height;
                mom.Room = this;
                scene.AddObject(mom, true);

                AddObject(layZboy, PixGame.PixelScale * 75, FloorMid);

                mom.Animation.PlaySequence("WalkLeft");
                mom.DX = 0;
                mom.StartFindObject(houseCandy, () =>
                {
                    houseCandy.Animation.PlaySequence("Empty");
                    houseCandy.PlaySound("DefaultItem");
                    mom.StartFindObject(LeftDoor, () =>
                    {
                        if (!LeftDoor.Open)
                            LeftDoor.Interact(mom);

                        mom.Behavior = EActorBehavior.OpenDoors;

                        // TreatusInterruptus is a static flag on Mom that picks both the animation
                        // and the line she says.
                        if (!Mom.TreatusInterruptus)
                            mom.Animation.PlaySequence("GiveCandy");
                        mom.SayText(Mom.TreatusInterruptus ? "Why are you running away?" : "What nice costumes\nyou have!", 4, () =>
                        {
                            // When Mom's line ends, every kid in the list turns and walks left at
                            // 15 scale units.
                            foreach (TrickOrTreatKid kid in kids)
                            {
                                kid.DX = -PixGame.PixelScale * 15;
                                kid.Animation.PlaySequence("WalkLeft");
                                kid.Animation.RandomizeFrame();
                            }

                            mom.StartFindObject(houseCandy, () =>
                            {
                                houseCandy.Animation.PlaySequence("Full");
                                houseCandy.PlaySound("DefaultItem");
                                mom.StartFindObject(layZboy, () =>
                                {
                                    // Reverses the earlier swap, so the seated Mom returns with
                                    // her mask.
                                    scene.RemoveObject(mom);
                                    RemoveObject(layZboy);
                                    momInLazZBoy.PickupMask();
                                    AddObject(momInLazZBoy, PixGame.PixelScale * 75, FloorMid);

                                MomInMotion = false;
                                });
                            });
                        });
                    });
                });
            });
        }

        /// <summary>
        /// Removes the kid from both the scene and the list. Once the list is empty, spawning is
        /// possible again.
        /// </summary>
        public void RemoveTrickOrTreatKid(TrickOrTreatKid kid)
        {
            scene.RemoveObject(kid);
            kids.Remove(kid);
        }

        public override void Update(float secondsElapsed)
        {
            base.Update(secondsElapsed);

            // A TV light of 0 gives 0.8 and a TV light of 1 gives 1.0. Lerp then moves a tenth of
            // the gap per Update call, not scaled by secondsElapsed. For example, 1 heading toward
            // 0.8 becomes 0.98.
            desiredLightLevel = 0.8f + TV.Instance.LightLevel * 0.2f;
            currentLightLevel = PixUtil.Lerp(currentLightLevel, desiredLightLevel, 0.1f);

            // Kids come only when none are present, PumpkinOnTable is saved, and NoTrespassing is
            // not.
            if (kids.Count == 0 && PixSaveState.HasKey("PumpkinOnTable") && !PixSaveState.HasKey("NoTrespassing"))
            {
                if (PixGameBase.Random.Next() < 0.001f)
                {
                    Dictionary<string, bool> costumes = new Dictionary<string, bool>();
                    float zOffset = 0.2f;
                    float x = 0;
                    for (int i = 0; i < 2; i++)
                    {
                        string costume = null;
                        // Redraws until the costume is unused, so the two kids never share one.
                        // Kid.GetCostume must offer at least two costumes, or this loop never
                        // ends.
                        do
                        {
                            costume = Kid.GetCostume();
                        } while (costumes.ContainsKey(costume));
                        costumes[costume]=true;

                        TrickOrTreatKid kid = new TrickOrTreatKid(costume);
                        kid.Room = InGame.Instance.GetRoom("FrontYard");
                        // x is 0 for the first kid and 10 scale units for the second, so the
                        // second kid starts and stops 10 units behind the first.
                        kid.X = kid.Room.StartX + PixGame.PixelScale * 10-x;
                        kid.Y = kid.Room.FloorMid - kid.Height;
                        kid.StopX = kid.Room.EndX - PixGame.PixelScale * 15-x;
                        
                        x += PixGame.PixelScale * 10;
                        kid.Gravity = 0;
                        kid.DX = PixGame.PixelScale * 15;
                        kid.Animation.PlaySequence("WalkRight");
                        kid.Animation.RandomizeFrame();
                        // kids.Count is 0 and then 1, giving depths of 0.2 and 0.199.
                        kid.Depth = zOffset - kids.Count * 0.001f;
                        scene.AddObject(kid);
                        kids.Add(kid);
                    }
                }
            }
        }
    }
}
