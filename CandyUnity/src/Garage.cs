/*
 * Builds the garage: a car, a garage door hanging off the left edge, a wall switch that toggles
 * the door, shelves with tin foil, a fridge, and a coat rack with a black coat. Both exits require
 * the player's bounding-box bottom to be greater than FloorBack. The left exit also requires the
 * door to be open. The Backyard room reads GarageDoor to decide its own right exit.
 */
using AdventureLib;
using PixelEngine;

namespace Candy
{
    public class Garage : InsideRoom
    {
        public GarageDoor GarageDoor { get; private set; }
        public override bool HasLeftExit
        {
            get { return AdventureLib.AdventureGameState.Instance.Player.BoundingBox.Bottom > FloorBack && GarageDoor.Open; }
        }
        public override bool HasRightExit
        {
            get { return AdventureLib.AdventureGameState.Instance.Player.BoundingBox.Bottom > FloorBack; }
        }

        public Garage()
            : base("HouseBack", -1, 0, "Garage")
        {
            var car = new Car();
            car.X = StartX + PixGame.PixelScale * 10;
            car.Y = FloorMid - car.Height;
            AddObject(car);

            GarageDoor = new GarageDoor();
            // Puts the door's right edge 2 scale units past StartX. For example, a door 20 units
            // wide spans from 18 units before StartX to 2 units after it.
            GarageDoor.X = StartX - GarageDoor.Width + PixGame.PixelScale * 2;
            GarageDoor.Y = FloorFront - GarageDoor.Height;
            AddObject(GarageDoor);

            var switchy = new WallSwitch();
            switchy.ActionString = "Use Door Control";
            switchy.SwitchAction = () =>
                {
                    PixGame.Instance.PlaySound("Click");
                    GarageDoor.Toggle();
                };
            switchy.X = StartX + PixGame.PixelScale * 55;
            switchy.Y = FloorBack - PixGame.PixelScale * 10;
            AddObject(switchy);

            var shelves = new Shelves();
            shelves.X = StartX + PixGame.PixelScale * 62;
            shelves.Y = FloorBack - shelves.Height;
            AddObject(shelves);
            AddItemToContainer(new TinFoil(), shelves);

            var fridge = new Fridge();
            fridge.X = StartX + PixGame.PixelScale * 87;
            fridge.Y = FloorBack - fridge.Height;
            AddObject(fridge);

            //back
            var rack = new CoatRack();
            AddObject(rack, PixGame.PixelScale * 100, FloorBack);
            AddItemToContainer(new BlackCoat(), rack);
        }

        /// <summary>
        /// Ignores y and mirrors HasLeftExit.
        /// </summary>
        public override bool HasObjectLeft(float y)
        {
            return HasLeftExit;
        }
    }
}
