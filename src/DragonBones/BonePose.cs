using System;

namespace DragonBones
{
    /// <summary>
    /// - The bone pose contains the current transform, the animation transform, and the resulting transform of the bone.
    /// </summary>
    internal class BonePose : BaseObject
    {
        public readonly Transform current = new Transform();
        public readonly Transform delta = new Transform();
        public readonly Transform result = new Transform();
        public BonePose()
        {
        }
        /// <summary>
        /// All three transforms go back to identity, so a reused pose starts with no leftover
        /// values.
        /// </summary>
        protected override void _OnClear()
        {
            this.current.Identity();
            this.delta.Identity();
            this.result.Identity();
        }
    }
}
