/*
 * Registers a costume's walk, mirrored walk and stand sequences, plus a car-control sequence for
 * costumes not for the brother.
 */
using System;

namespace Candy
{
    public class CostumeAnimation : PixelEngine.PixAnimation
    {
        public CostumeAnimation(Costume costume)
            : base(costume.ImageName)
        {
            // Brother costumes get no step action; other costumes read the current player here, so
            // that player must already exist when the animation is built.
            this.AddSequence("WalkLeft", new int[] { 0, 1 }, 0, true, costume.IsForBrother
                ? null : new Action(InGame.Instance.Player.Step));

            this.AddMirroredSequence("WalkRight", "WalkLeft");

            this.AddSequence("Stand", new int[] { 0, 1 });

            if (!costume.IsForBrother)
                this.AddSequence("ControlCar", new int[] { 2, 2 });
        }
    }
}
