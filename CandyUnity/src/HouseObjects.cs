using System;
using System.Collections.Generic;
using System.Linq;
using AdventureLib;
using PixelEngine;

namespace Candy
{
    /// <summary>
    /// Crow bar that can be picked up
    /// </summary>
    public class CrowBar : WardrobeItem
    {
        /// <summary>
        /// Creates a new instance of this object
        /// </summary>
        public CrowBar()
            : base("CrowBar")
        {
            Name = "Crow Bar";
            LookAtString = "Nice and heavy.";
        }

        /// <summary>
        /// Pickup edits on new object if needed
        /// </summary>
        public override void DoExtraPickupStuff()
        {
            // The image becomes the flat version before the base pickup logic runs.
            Image = PixGame.Instance.GetImage("CrowBarFlat");
            base.DoExtraPickupStuff();
        }
    }

    /// <summary>
    /// Stairs leading up
    /// </summary>
    public class StairsUp : Stairs
    {
        /// <summary>
        /// Creates a new instance of this object
        /// </summary>
        public StairsUp()
            : base("StairsUp")
        {
            ActionString = "Go Upstairs";
            DoorSound = "Ladder";
        }
    }

    /// <summary>
    /// Stairs leading down
    /// </summary>
    public class StairsDown : Stairs
    {
        /// <summary>
        /// Creates a new instance of this object
        /// </summary>
        public StairsDown()
            : base("StairsDown")
        {
            ActionString = "Go Downstairs";
            DoorSound = "Ladder";
        }
    }

    public class OutsideWindow : Window
    {
        PixImage backgroundImage;

        /// <summary>
        /// Creates a new instance of this window
        /// </summary>
        public OutsideWindow()
            : base()
        {
            var image = PixGame.Instance.GetImage("Window");
            // The image is split into two equal-width frames: 0 is closed, 1 is open.
            Animation = new PixAnimation(image, image.Width / 2, image.Height);
            Animation.AddSequence("Closed", new int[] { 0 }, 0, false);
            Animation.AddSequence("Open", new int[] { 1 }, 0, false);
            backgroundImage = PixGame.Instance.GetImage("WindowOutsideLight");
        }

        public override void OpenWindow()
        {
            base.OpenWindow();
            // Only this window switches its animation to Open; InsideWindow does not override
            // OpenWindow.
            Animation.PlaySequence("Open");
        }

        public override void Draw()
        {
            base.Draw();
            // The background uses the window's current frame index, so the closed and open
            // backgrounds pair with the window. It is 0.001 off the window's depth so they never
            // tie.
            var sourceRectangle = PixAnimation.GetFrameRectangle(backgroundImage, backgroundImage.SpriteWidth, backgroundImage.SpriteHeight, Animation.CurrentSequence.Frames[Animation.CurrentFrame]);
            Scene.DrawImage(backgroundImage, X, Y , Depth - 0.001f, ref sourceRectangle, PixColor.White);
        }
    }

    public class InsideWindow : Window
    {
        PixImage backgroundImage;

        /// <summary>
        /// Creates a new instance of this window
        /// </summary>
        public InsideWindow()
            : base()
        {
            Animation = new PixAnimation("Window");
            Animation.AddSequence("Closed", new int[] { 0 }, 0, false);
            Animation.AddSequence("Open", new int[] { 1 }, 0, false);
            backgroundImage = PixGame.Instance.GetImage("WindowBackgroundSky");
        }

        public override void Draw()
        {
            base.Draw();
            var sourceRectangle = PixAnimation.GetFrameRectangle(backgroundImage, backgroundImage.SpriteWidth, backgroundImage.SpriteHeight, Animation.CurrentSequence.Frames[Animation.CurrentFrame]);
            // The sky is dimmed by CandyRoom.OverallLightLevel; the outside window's background is
            // drawn at full white.
            Scene.DrawImage(backgroundImage, X, Y, Depth - 0.001f, ref sourceRectangle, PixColor.White * CandyRoom.OverallLightLevel);
        }
    }

    /// <summary>
    /// Side window that can be opened for a player to climb through
    /// </summary>
    public class SideWindow : InteractableEntity
    {
        /// <summary>
        /// True if this window is open
        /// </summary>
        public bool Open { get; set; }

        /// <summary>
        /// Gets a string that describes the interaction with this entity
        /// </summary>
        public override string ActionString
        {
            get
            {
                // Computed from Open, so the label follows the window's state.
                return Open ? "Climb Through Window" : "Open Window";
            }
        }

        /// <summary>
        /// Creates a new instance of this entity
        /// </summary>
        public SideWindow()
        {
            Animation = new PixAnimation(PixGame.Instance.GetImage("SideWindow"));
            Animation.AddSequence("Closed", new int[] { 0 }, 0, false);
            Animation.AddSequence("Open", new int[] { 1 }, 0, false);
            Open = false;
        }

        /// <summary>
        /// Performs an action on this entity with another RoomObject
        /// </summary>
        /// <param name="entity">Entity performing this action</param>
        public override void Interact(RoomObject entity)
        {
            base.Interact(entity);
            if (Open)
            {
                // Moves the entity to the other side: from the left to the window's right edge,
                // from the right until its right edge meets the window's middle.
                if (entity.X < MidX)
                {
                    entity.X = BoundingBox.Right;
                }
                else
                {
                    entity.X = MidX - entity.Width;
                }
                // Crossing can change rooms, so the room is looked up again from the new position.
                entity.Room = AdventureGameState.Instance.GetContainingRoom(entity);
                PixGame.Instance.PlaySound("Ladder", Volume);
            }
            else
            {
                PixGame.Instance.PlaySound("Click", Volume);
                // The first interaction only opens the window; climbing needs a second one.
                Animation.PlaySequence("Open");
                Open = true;
            }
        }
    }

    /// <summary>
    /// Family painting that winks at the player
    /// </summary>
    public class PaintingFamily : RoomObject
    {
        /// <summary>
        /// Creates a new instance of this object
        /// </summary>
        public PaintingFamily()
        {
            Animation = new PixAnimation("PaintingFamily");
            Animation.AddSequence("Normal", new int[] { 0 }, 0, false);
            // A one-shot blink pattern through frames 1 and 0.
            Animation.AddSequence("Wink", new int[] { 1, 0, 0, 1, 1, 0 }, 8, false);
        }

        /// <summary>
        /// Called when this object is added to the game's list of game objects
        /// </summary>
        public override void AddedToGame()
        {
            base.AddedToGame();
            Animation.PlaySequence("Normal");
        }

        /// <summary>
        /// Called each frame after this Pix2DObject has been updated
        /// </summary>
        /// <param name="secondsElapsed">Seconds that have elapsed since the last update</param>
        public override void Update(float secondsElapsed)
        {
            base.Update(secondsElapsed);
            // If Next() gives a fraction, this is about a 1 in 10000 chance per update. At 60
            // updates a second that is roughly every 167 seconds.
            if (PixGame.Random.Next() < 0.0001f)
            {
                // Starts only from Normal, so a running wink is not restarted.
                if (Animation.CurrentSequence.Name == "Normal")
                {
                    Animation.PlaySequence("Wink", 0, true);
                }
            }
        }
    }

    /// <summary>
    /// Simple toy car oject
    /// </summary>
    public class Car : SimpleObject
    {
        /// <summary>
        /// Creates a new instance of this object
        /// </summary>
        public Car() : base("Car")
        {
        }
    }

    /// <summary>
    /// This class provides a fridge that can be openned to grab items
    /// </summary>
    public class Fridge : OpenableContainer
    {
        /// <summary>
        /// Creates a new instance of this entity
        /// </summary>
        public Fridge()
        {
            Animation = new PixAnimation(PixGame.Instance.GetImage("Fridge"));
            Animation.AddSequence("Closed", new[] { 0 }, 0, false);
            Animation.AddSequence("Open", new int[] { 1 }, 0, false);
            // Stored items are offset 2 art pixels right and 10 down. Only items up to 9 by 7 art
            // pixels fit.
            ItemXOffset = PixGame.PixelScale * 2;
            ItemYOffset = PixGame.PixelScale * 10;
            Name = "Fridge";
            MaxItemWidth = PixGame.PixelScale * 9;
            MaxItemHeight = PixGame.PixelScale * 7;
        }
    }

    /// <summary>
    /// This class provides a stovetop where food is cooked
    /// </summary>
    public class Oven : OpenableContainer
    {
        public override string ActionString
        {
            get
            {
                return base.ActionString;
            }
        }

        /// <summary>
        /// Creates a new instance of this entity
        /// </summary>
        public Oven()
        {
            Animation = new PixAnimation(PixGame.Instance.GetImage("Stove"));
            Animation.AddSequence("Closed", new[] { 0 }, 0, false);
            Animation.AddSequence("Open", new int[] { 1 }, 0, false);
            Animation.AddSequence("Cooking", new int[] { 2 }, 0, false);
            ItemXOffset = PixGame.PixelScale * 3;
            ItemYOffset = PixGame.PixelScale * 11;
            Name = "Oven";
        }

        public override bool AddItem(InventoryItem item, bool force)
        {
            return base.AddItem(item, force);
        }

        public override bool RemoveItem(InventoryItem item, bool force)
        {
            return base.RemoveItem(item, force);
        }

        public override bool OpenContainer(RoomObject entity)
        {
            // Only the player can open the oven, so NPCs cannot take items out of it.
            if (!(entity is AdventurePlayer)) return false;
            return base.OpenContainer(entity);
        }

        public override void Interact(RoomObject entity)
        {
            base.Interact(entity);
        }

        public override void Update(float secondsElapsed)
        {
            base.Update(secondsElapsed);
        }
    }

    public class WashingMachine : OpenableContainer
    {
        private PixSoundInstance operateSound;
        private float operateSeconds = 0;
        /// <summary>
        /// Creates a new instance of this entity
        /// </summary>
        public WashingMachine()
            : base()
        {
            Animation = new PixAnimation(PixGame.Instance.GetImage("WashingMachine"));
            Animation.AddSequence("Closed", new[] { 0 }, 0, false);
            Animation.AddSequence("Washing", new int[] { 0, 1 }, 1.2f, true);
            Animation.AddSequence("Open", new int[] { 2 }, 0, false);
            Animation.AddSequence("OpenWithDetergent", new int[] { 3 }, 0, false);
            ItemXOffset = PixGame.PixelScale * 4;
            ItemYOffset = PixGame.PixelScale * 11;
            MaxItemWidth = PixGame.PixelScale * 7;
            MaxItemHeight = PixGame.PixelScale * 5;
            Name = "Washing Machine";
        }

        public override void RemovedFromGame()
        {
            base.RemovedFromGame();
            // Stops the looping sound so it does not outlive the machine.
            if (operateSound != null)
            {
                operateSound.Stop();
                operateSound = null;
            }
        }

        public override void Interact(RoomObject entity)
        {
            // While running, interaction is refused; only the player is told why.
            if (operateSeconds > 0)
            {
                if (entity is AdventurePlayer)
                {
                    AdventureGameState.Instance.Player.SayText("Not while it is running!", 2);
                }
            }
            else base.Interact(entity);
        }

        public override void Update(float secondsElapsed)
        {
            base.Update(secondsElapsed);
            if (operateSeconds > 0)
            {
                // Volume is reapplied each frame. Whenever operateSeconds is above 0, operateSound
                // must be non-null.
                operateSound.SetVolume(Volume);
                operateSeconds -= secondsElapsed;
                if (operateSeconds <= 0)
                {
                    // Ends the cycle: closed frame, loop stopped, a ring played once.
                    Animation.PlaySequence("Closed");
                    operateSound.Stop();
                    operateSound = null;
                    PixGame.Instance.PlaySound("TimerRing",Volume);
                    // After a cycle, opening shows the plain Open frame.
                    OpenAnimationSequence = "Open";
                }
            }
        }
    }

    public class ClothesDryer : OpenableContainer
    {
        private PixSoundInstance operateSound;
        private float operateSeconds = 0;
        /// <summary>
        /// Creates a new instance of this entity
        /// </summary>
        public ClothesDryer()
            : base()
        {
            Animation = new PixAnimation(PixGame.Instance.GetImage("ClothesDryer"));
            Animation.AddSequence("Closed", new[] { 0 }, 0, false);
            Animation.AddSequence("Open", new int[] { 1 }, 0, false);
            ItemXOffset = PixGame.PixelScale * 3;
            ItemYOffset = PixGame.PixelScale * 12;
            Name = "Clothes Dryer";
            MaxItemWidth = PixGame.PixelScale * 7;
            MaxItemHeight = PixGame.PixelScale * 6;
        }

        public override void RemovedFromGame()
        {
            base.RemovedFromGame();
            if (operateSound != null)
            {
                operateSound.Stop();
                operateSound = null;
            }
        }

        public override void Interact(RoomObject entity)
        {
            if (operateSeconds > 0)
            {
                if (entity is AdventurePlayer)
                {
                    AdventureGameState.Instance.Player.SayText("Not while it is running!", 2);
                }
            }
            else base.Interact(entity);
        }

        public override void Update(float secondsElapsed)
        {
            base.Update(secondsElapsed);
            if (operateSeconds > 0)
            {
                // Same rule as the washing machine: operateSound must be set while operateSeconds
                // is above 0.
                operateSound.SetVolume(Volume);
                operateSeconds -= secondsElapsed;
                if (operateSeconds <= 0)
                {
                    Animation.PlaySequence("Closed");
                    operateSound.Stop();
                    operateSound = null;
                    // The dryer rings with "TimerRingHigh", so it sounds different from the
                    // washer.
                    PixGame.Instance.PlaySound("TimerRingHigh",Volume);
                }
            }
        }
    }

    /// <summary>
    /// Provides furnace room object
    /// </summary>
    public class Furnace : RoomObject
    {
        /// <summary>
        /// True if the furnace fan is running
        /// </summary>
        public static bool Running { get; set; }

        /// <summary>
        /// Creates a new instance of this furnace
        /// </summary>
        public Furnace()
        {
            InitializeFromSimpleImage("Furnace");
            Depth = 0.15f;
            // Drawn far back at depth 0.15, with a collision priority of 0.75.
            CollisionPriority = 0.75f;
        }
    }

    /// <summary>
    /// A sink with a faucet that can be turned on
    /// </summary>
    public class Sink : InteractableEntity
    {
        /// <summary>
        /// True if the faucet is running
        /// </summary>
        public bool On { get; private set; }

        /// <summary>
        /// Gets a string that describes the action of this object
        /// </summary>
        public override string ActionString
        {
            get
            {
                return On ? "Turn Water off" : "Turn Water on";
            }
        }

        PixSoundInstance faucetSound = null;

        /// <summary>
        /// Creates a new instance of this entity
        /// </summary>
        public Sink()
        {
            Animation = new PixAnimation(PixGame.Instance.GetImage("Sink"));
            Animation.AddSequence("Off", new[] { 0 }, 0, false);
            Animation.AddSequence("On", new[] { 1 }, 0, false);
        }

        public override void AddedToGame()
        {
            base.AddedToGame();
            // Restores the saved state when re-added. The loop starts at volume 0, and Update
            // applies the real volume on the next frame.
            Animation.PlaySequence(On ? "On" : "Off");
            if (On)
            {
                faucetSound = PixGame.Instance.StartSound("Faucet", true);
                faucetSound.SetVolume(0);
            }
        }

        public override void RemovedFromGame()
        {
 	        base.RemovedFromGame();
            // Stops the loop when the sink leaves the game.
            if (faucetSound != null)
            {
                faucetSound.Stop();
                faucetSound = null;
            }
        }

        /// <summary>
        /// Performs an interaction on another RoomObject
        /// </summary>
        /// <param name="entity">Entity to interact with this object</param>
        public override void Interact(RoomObject entity)
        {
            base.Interact(entity);
            if (On)
            {
                Animation.PlaySequence("Off");
                if (faucetSound != null)
                {
                    faucetSound.Stop();
                    faucetSound = null;
                }
            }
            else
            {
                Animation.PlaySequence("On");
                faucetSound = PixGame.Instance.StartSound("Faucet", true);
                faucetSound.SetVolume(Volume);
            }
            PixGame.Instance.PlaySound("Click");
            // Flipped after the branches, which act on the old value.
            On = !On;
        }

        public override void Update(float secondsElapsed)
        {
            base.Update(secondsElapsed);
            if (faucetSound != null)
            {
                // The faucet follows Volume every frame while running.
                faucetSound.SetVolume(Volume);
            }
        }
    }

    /// <summary>
    /// Simple room object table
    /// </summary>
    public class Table : ItemContainer
    {
        /// <summary>
        /// Creates a new instance of this entity
        /// </summary>
        public Table()
        {
            Image = PixGame.Instance.GetImage("Table");
            Open = true;
            // Items sit 12 art pixels in and 1 art pixel down from the table's corner.
            ItemXOffset = PixGame.PixelScale * 12;
            ItemYOffset = PixGame.PixelScale * 1;
        }

        /// <summary>
        /// Gets the text to display when performing an item interaction
        /// </summary>
        /// <param name="item">Item that is being used on this object</param>
        /// <returns>String representing the item interaction</returns>
        public override string GetItemInteractText(InventoryItem item)
        {
            return "Put " + item.Name + " on table";
        }
    }

    /// <summary>
    /// Simple room object for a dining table
    /// </summary>
    public class DiningTable : ItemContainer
    {
        /// <summary>
        /// Creates a new instance of this entity
        /// </summary>
        public DiningTable()
        {
            Image = PixGame.Instance.GetImage("DiningTable");
            Open = true;
            // Items sit 25 art pixels in from the table's left edge.
            ItemXOffset = PixGame.PixelScale * 25;
            ItemYOffset = PixGame.PixelScale;
        }

        /// <summary>
        /// Gets the text to display when performing an item interaction
        /// </summary>
        /// <param name="item">Item that is being used on this object</param>
        /// <returns>String representing the item interaction</returns>
        public override string GetItemInteractText(InventoryItem item)
        {
            return "Put " + item.Name + " on table";
        }
    }
    
    /// <summary>
    /// Simple room object for an end table
    /// </summary>
    public class EndTable : ItemContainer
    {
        /// <summary>
        /// Creates a new instance of this entity
        /// </summary>
        public EndTable()
        {
            Image = PixGame.Instance.GetImage("EndTable");
            Open = true;
            ItemYOffset = PixGame.PixelScale;
            Name = "End Table";
            // Only items up to 16 art pixels wide fit; height is left to the base default.
            MaxItemWidth = PixGame.PixelScale * 16;
        }

        /// <summary>
        /// Gets the text to display when performing an item interaction
        /// </summary>
        /// <param name="item">Item that is being used on this object</param>
        /// <returns>String representing the item interaction</returns>
        public override string GetItemInteractText(InventoryItem item)
        {
            return "Put " + item.Name + " on table";
        }
    }

    /// <summary>
    /// Simple entity for a chair that can hold items
    /// </summary>
    public class Chair : ItemContainer
    {
        /// <summary>
        /// Creates a new instance of this object
        /// </summary>
        public Chair()
        {
            Image = PixGame.Instance.GetImage("Chair");
            Open = true;
            ItemXOffset = PixGame.PixelScale * 1;
            ItemYOffset = PixGame.PixelScale * 7;
        }

        /// <summary>
        /// Gets the text to display when performing an item interaction
        /// </summary>
        /// <param name="item">Item that is being used on this object</param>
        /// <returns>String representing the item interaction</returns>
        public override string GetItemInteractText(InventoryItem item)
        {
            return "Put " + item.Name + " on chair";
        }
    }

    /// <summary>
    /// Simple entity for a grandfather clock that can be viewed
    /// </summary>
    public class GrandfatherClock : InteractableEntity
    {
        /// <summary>
        /// Creates a new instance of this object
        /// </summary>
        public GrandfatherClock()
        {
            Image = PixGame.Instance.GetImage("GrandfatherClock");
            Name = "Grandfather Clock";
            LookAtString = "Dad still hasn't fixed the clock.\nFine with me.";
        }
    }

    /// <summary>
    /// Simple jar graphic
    /// </summary>
    public class Jar : SimpleObject
    {
        /// <summary>
        /// Creates a new instance of this object
        /// </summary>
        public Jar(string ingredient)
            : base("Jar" + ingredient)
        {
            // Nudged 0.01 past the base depth so jars order consistently against what they sit on.
            Depth += 0.01f;
        }
    }

    public class JarRice : Jar
    {
        public JarRice() : base("Rice") { }
    }

    public class JarFlour : Jar
    {
        public JarFlour() : base("Flour") { }
    }

    public class JarSugar : Jar
    {
        public JarSugar() : base("Sugar") { }
    }

    /// <summary>
    /// Provides a method of collecting items from a cupboard
    /// </summary>
    public class Cupboard : ItemContainer
    {
        /// <summary>
        /// Creates a new instance of this object
        /// </summary>
        public Cupboard()
            : base()
        {
            Image = PixGame.Instance.GetImage("Cupboard");
            Open = true;
            ItemXOffset = PixGame.PixelScale * 2;
            ItemYOffset = PixGame.PixelScale * 12;
            // Only items up to 9 art pixels tall fit.
            MaxItemHeight = PixGame.PixelScale * 9;
        }

        /// <summary>
        /// Gets the text to display when performing an item interaction
        /// </summary>
        /// <param name="item">Item that is being used on this object</param>
        /// <returns>String representing the item interaction</returns>
        public override string GetItemInteractText(InventoryItem item)
        {
            return "Put " + item.Name + " in cupboard";
        }
    }

    /// <summary>
    /// Like cupboard, but no doors or corners
    /// </summary>
    public class Shelves : ItemContainer
    {
        /// <summary>
        /// Creates a new instance of this object
        /// </summary>
        public Shelves()
            : base()
        {
            Image = PixGame.Instance.GetImage("Shelves");
            Open = true;
            ItemYOffset = PixGame.PixelScale * 12;
            MaxItemWidth = PixGame.PixelScale * 14;
            MaxItemHeight = PixGame.PixelScale * 9;
        }

        public override string GetItemInteractText(InventoryItem item)
        {
            return "Put " + item.Name + " on Shelf";
        }
    }

    public class ShelvesOutside : Shelves
    {
        public ShelvesOutside()
        {
            Image = PixGame.Instance.GetImage("ShelvesOutside");
            // Inherits the shelf offsets and width limit; only the image and a lower height limit
            // of 8 art pixels differ.
            MaxItemHeight = PixGame.PixelScale * 8;
        }
    }

    /// <summary>
    /// Room object for a dresser in a bedroom
    /// </summary>
    public class Dresser : ItemContainer
    {
        /// <summary>
        /// Creates a new instance of this object
        /// </summary>
        public Dresser()
        {
            Image = PixGame.Instance.GetImage("Dresser");
            Open = true;
            ItemYOffset = PixGame.PixelScale * 11;
            MaxItemWidth = PixGame.PixelScale * 16;
        }

        /// <summary>
        /// Gets the text to display when performing an item interaction
        /// </summary>
        /// <param name="item">Item that is being used on this object</param>
        /// <returns>String representing the item interaction</returns>
        public override string GetItemInteractText(InventoryItem item)
        {
            return "Put " + item.Name + " on Dresser";
        }
    }

    /// <summary>
    /// Provides room object entity for a basic bed that the player can climb into
    /// </summary>
    public class Bed : InteractableEntity
    {
        /// <summary>
        /// Creates a new instance of this entity
        /// </summary>
        public Bed()
        {
            Animation = new PixAnimation(PixGame.Instance.GetImage("Bed"));
            Animation.AddSequence("Default", new[] { 0 }, 0, false);
            // A one-shot through frames 1 and 2.
            Animation.AddSequence("GirlSleep", new[] { 1, 2 }, 0.6f, false);
            ActionString = "Go to Bed";
        }

        /// <summary>
        /// Performs the interaction of another RoomObject on this object
        /// </summary>
        /// <param name="entity">Entity to interact with this one</param>
        public override void Interact(RoomObject entity)
        {
            base.Interact(entity);
            // Only the player gets the refusal line.
            if (!(entity is AdventurePlayer)) return;
            InGame.Instance.Player.SayText("Sleep?! Sleep is for the weak.\nWe need to get candy!");
        }
    }

    /// <summary>
    /// Provides room object entity for a basic bed that the player's brother
    ///  can climb into
    /// </summary>
    public class BrotherBed : InteractableEntity
    {
        /// <summary>
        /// Creates a new instance of this entity
        /// </summary>
        public BrotherBed()
        {
            Animation = new PixAnimation(PixGame.Instance.GetImage("BrotherBed"));
            Animation.AddSequence("Default", new[] { 0 }, 0, false);
            Animation.AddSequence("BrotherInBed", new[] { 1, 2 }, 0.2f, false);
        }
    }

    /// <summary>
    /// Provides room object entity for the Parent's bed
    /// </summary>
    public class BedParents : RoomObject
    {
        /// <summary>
        /// Creates a new instance of this entity
        /// </summary>
        public BedParents()
        {
            Animation = new PixAnimation(PixGame.Instance.GetImage("BedParents"));
            Animation.AddSequence("Default", new[] { 0 }, 0, false);
            Animation.AddSequence("MomInBed", new[] { 1 }, 0, false);
        }
    }

    /// <summary>
    /// Room object for a kitty's bed
    /// </summary>
    public class KittyBed : InteractableEntity
    {
        /// <summary>
        /// Creates a new instance of this object
        /// </summary>
        public KittyBed()
        {
            Image = PixGame.Instance.GetImage("KittyBed");
            LookAtString = "That's Snowball's bed.\nI remember when she\nwas just a kitten...";
            Name = "Kitty Bed";
        }
    }

    /// <summary>
    /// Provides room object for a trap door
    /// </summary>
    public class Trapdoor : RoomObject
    {
        /// <summary>
        /// Creates a new instance of this object
        /// </summary>
        public Trapdoor()
        {
            Animation = new PixAnimation(PixGame.Instance.GetImage("Trapdoor"));
            Animation.AddSequence("Closed", new[] { 0 }, 0, false);
            Animation.AddSequence("Open", new[] { 1 }, 0, false);
        }

        /// <summary>
        /// Called when this Pix2DObject is added to the list of objects in a Pix2DScene
        /// </summary>
        public override void AddedToGame()
        {
            base.AddedToGame();
            Animation.PlaySequence("Closed");
        }
    }

    /// <summary>
    /// Provides room object entity for a wall switch
    /// </summary>
    public class WallSwitch : InteractableEntity
    {
        /// <summary>
        /// Action to perform when this switch is flipped
        /// </summary>
        public Action SwitchAction { get; set; }

        /// <summary>
        /// Creates a new instance of this object
        /// </summary>
        public WallSwitch()
        {
            Image = PixGame.Instance.GetImage("WallSwitch");
        }

        /// <summary>
        /// Performs an action on this entity with another RoomObject
        /// </summary>
        /// <param name="entity">Entity performing this action</param>
        public override void Interact(RoomObject entity)
        {
            base.Interact(entity);
            // The action is optional; without one the switch does nothing beyond the base
            // interaction.
            if (SwitchAction != null)
            {
                SwitchAction();
            }
        }
    }

    public class CandyDoorbell : InteractableEntity
    {
        /// <summary>
        /// Sequence played when the doorbell is rung
        /// </summary>
        public ScriptedSequence CandySequence { get; set; }

        /// <summary>
        /// Stored per doorbell under its own save name, and 0 when absent. Writing only updates the
        /// save state; saving happens in Interact.
        /// </summary>
        public int NumVisits 
        {
            get
            {
                int numVisits = 0;
                PixSaveState.TryGetInt(saveName + "NumVisits", ref numVisits);
                return numVisits;
            }
            set
            {
                PixSaveState.SetInt(saveName + "NumVisits", value);
            }
        }

        private List<string> girlCostumes = new List<string>();
        private List<string> brotherCostumes = new List<string>();

        private string saveName;

        public CandyDoorbell(string saveName, string imageName)
            : base(imageName)
        {
            this.saveName = saveName;
            ActionString = "Ring Doorbell";

            string usedGirlCostumes = null;
            if (PixSaveState.TryGetString(saveName + "UsedGirlCostumes", ref usedGirlCostumes))
            {
                // Names are stored joined by '-', so a costume name must not contain '-'.
                girlCostumes = usedGirlCostumes.Split('-').ToList<string>();
            }
            string usedBrotherCostumes = null;
            if (PixSaveState.TryGetString(saveName + "UsedBrotherCostumes", ref usedBrotherCostumes))
            {
                brotherCostumes = usedBrotherCostumes.Split('-').ToList<string>();
            }
        }

        public override void Interact(RoomObject entity)
        {
            if (entity is AdventurePlayer)
            {
                // At exactly 3 visits the door gives no more.
                if (NumVisits == 3)
                {
                    InGame.Instance.Player.SayText("I think we've gotten as much\ncandy as we can from here.");
                }
                else if (girlCostumes.Contains(InGame.Instance.Player.Costume.Name))
                {
                    InGame.Instance.Player.SayText("I've already worn the\n" + InGame.Instance.Player.Costume.Name + " costume here.");
                }
                else if (brotherCostumes.Contains(Brother.Instance.Costume.Name))
                {
                    InGame.Instance.Player.SayText("We've already used the\n" + Brother.Instance.Costume.Name + " costume here.");
                }
                else
                {
                    // Recorded and saved before the sequence starts, so a reload cannot replay
                    // this visit.
                    girlCostumes.Add(InGame.Instance.Player.Costume.Name);
                    brotherCostumes.Add(Brother.Instance.Costume.Name);
                    PixSaveState.SetString(saveName + "UsedGirlCostumes", string.Join("-", girlCostumes.ToArray()));
                    PixSaveState.SetString(saveName + "UsedBrotherCostumes", string.Join("-", brotherCostumes.ToArray()));
                    NumVisits++;
                    PixSaveState.Save();
                    PlaySound("Doorbell");
                    // CandySequence must be assigned before the bell is rung. Removing it from the
                    // scene after it finishes lets the next ring add it again.
                    CandySequence.RemoveFromSceneOnFinish = true;
                    Scene.AddObject(CandySequence);
                    CandySequence.Start();
                }
            }
        }

    
    }

    /// <summary>
    /// Room object for a monster pop-up decoration
    /// </summary>
    public class FrankenPopup : InteractableEntity
    {
        /// <summary>
        /// Creates a new instance of this entity
        /// </summary>
        public FrankenPopup()
            : base("FrankenPopup")
        {
            Animation = new PixAnimation(PixGame.Instance.GetImage("FrankenPopup"));
            Animation.AddSequence("Down", new int[] { 0 }, 0, false);
            Animation.AddSequence("Up", new int[] { 1 }, 0, false);
            // Position 12 of UpDown is the last of the thirteen leading 2 frames, just before
            // frame 0.
            Animation.AddSequence("UpDown", new int[] { 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 0,
                1, 1, 1, 1, 1, 1, 1,1,0,0,2,2,2,2,2,2,2,2,2,2,2,2,2,2
            }, 4, true, Growl);
            // Broken holds frame 2 alone.
            Animation.AddSequence("Broken", new int[] { 2 }, 0, false);
            Name = "Monster";
            LookAtString = "Frankenstein's Monster climbing\nout of a grave? Whatever...";
        }

        public override void AddedToGame()
        {
            base.AddedToGame();
            Animation.PlaySequence("UpDown");
        }

        private void Growl()
        {
            if (Animation.CurrentFrame == 12)
            {
                this.PlaySound("Monster");
            }
        }
    }
}
