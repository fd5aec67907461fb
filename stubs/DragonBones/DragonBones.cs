// Stand-in for the DragonBones animation runtime (not the real runtime): the pieces the scripts use.
namespace DragonBones
{
    public abstract class BaseObject
    {
        protected abstract void _OnClear();

        /// <summary>Clears the object for reuse.</summary>
        public void ReturnToPool() => _OnClear();
    }

    public class Transform
    {
        public float x, y, skew, rotation, scaleX = 1, scaleY = 1;

        public Transform Identity()
        {
            x = y = skew = rotation = 0;
            scaleX = scaleY = 1;
            return this;
        }
    }

    public class Animation
    {
        public float timeScale = 1;
        public string lastAnimationName { get; private set; } = "";
        public void Play(string animationName, int playTimes = -1) => lastAnimationName = animationName;
        public override string ToString() => lastAnimationName;
    }

    public class UnityArmatureComponent : UnityEngine.Behaviour
    {
        public Animation animation { get; } = new Animation();
    }
}
