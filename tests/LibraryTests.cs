/*
 * Checks that a BonePose returned to its pool has its current, delta and result transforms back at
 * identity values.
 */
using DragonBones;
using Xunit;

public class LibraryTests
{
    [Fact]
    public void L1_a_pose_cleared_for_reuse_is_back_at_identity()
    {
        var pose = new BonePose();
        pose.current.x = 3;
        pose.delta.rotation = 1;
        pose.result.scaleY = 2;
        pose.ReturnToPool();
        Assert.Equal((0f, 0f, 1f), (pose.current.x, pose.delta.rotation, pose.result.scaleY));
    }
}
