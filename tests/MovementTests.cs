/*
 * Builds objects in code, attaches movement components to them, moves time on and checks the
 * resulting positions and rotations. The components covered are path movers, steppers, wiggling
 * platforms, ground parenting, the menu rotators and the zombie icons. Near compares vectors to
 * within 1e-3. Mover builds a two-point looping path, and Icon attaches an icon beneath a target.
 */
using UnityEngine;
using Xunit;

public class MovementTests : GameTest
{
    /// <summary>
    /// Creates a named object at the given position and returns the newly added component.
    /// </summary>
    static T Add<T>(string name, Vector3 position) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.position = position;
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Passes when the two vectors differ by a length under 1e-3, and prints the actual value if it
    /// fails.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 1e-3f, actual.ToString());
    }

    [Fact]
    public void MoverWalksItsPathStoppingAtEachPointAndLoops()
    {
        // At speed 10 the 4-unit leg takes 0.4 s, followed by a 1 s stop, so at 1.3 s the mover
        // rests at Far.
        Mover mover = Mover();
        Run("wait 1.3");
        Near(new Vector3(4, 0, 0), mover.transform.position);
        Run("wait 0.3");
        // It leaves Far at 1.4 s, so at 1.6 s it has covered about 2 units on the way home.
        Assert.InRange(mover.transform.position.x, 1.5f, 2.5f);
        Run("wait 2.1");
        // It reaches home at 1.8 s and stops for 2 s, so at 3.7 s it is at the origin. At 4.0 s it
        // is about 2 units out again.
        Near(Vector3.zero, mover.transform.position);
        Run("wait 0.3");
        Assert.InRange(mover.transform.position.x, 1, 3);
    }

    [Fact]
    public void MoverKeepsItsSpeedWhenFramesAreLongerThanTheFixedStep()
    {
        Mover mover = Mover();
        for (int frame = 0; frame < 4; frame++)
        {
            // Four frames of 0.05 s make 0.2 s, which at speed 10 puts x near 2, the same as with
            // short frames.
            Host.Frame(0.05f);
        }
        Assert.InRange(mover.transform.position.x, 1.5f, 2.5f);
    }

    [Fact]
    public void MoverLeavesItsRidersWhenItsObjectIsDestroyed()
    {
        Mover mover = Mover();
        Transform rider = new GameObject("Rider").transform;
        rider.parent = mover.transform;
        // Destroying the mover's object leaves the rider alive and with no parent.
        Object.Destroy(mover.gameObject);
        Run("wait 0.02");
        Assert.True(rider != null);
        Assert.Null(rider.parent);
    }

    /// <summary>
    /// Home is created at the origin, and StopDurations pair with PathPoints by index: 1 s at Far
    /// and 2 s at Home.
    /// </summary>
    static Mover Mover()
    {
        Transform far = new GameObject("Far").transform;
        far.position = new Vector3(4, 0, 0);
        Mover mover = Add<Mover>("Mover", Vector3.zero);
        mover.MoveSpeed = 10;
        mover.PathPointCompletionDistance = 0.1f;
        mover.PathPoints = new[] { far, new GameObject("Home").transform };
        mover.StopDurations = new[] { 1f, 2f };
        return mover;
    }

    [Fact]
    public void MoveStepsEachAxisTowardItsTargetOnZZero()
    {
        Move move = Add<Move>("Move", Vector3.zero);
        move.target = new GameObject("Target").transform;
        move.target.position = new Vector3(3, 4, 5);
        Run("wait 0.2");
        // x and y have each moved exactly 1 toward targets of 3 and 4, and z is held at 0 rather
        // than moving toward 5.
        Near(new Vector3(1, 1, 0), move.transform.position);
    }

    [Fact]
    public void PlatformWigglesBackAndForthOnlyWhenBothAxesWiggle()
    {
        PlatformMovement platform = Add<PlatformMovement>("Platform", new Vector3(1, 2, 3));
        platform.PlatformSpeed = new Vector2(1, 2);
        platform.PlatformWiggle = new Vector2(2, 2);
        PlatformMovement still = Add<PlatformMovement>("Still", new Vector3(1, 2, 3));
        // A zero y wiggle leaves the platform in place even though its x wiggle is 2.
        still.PlatformWiggle = new Vector2(2, 0);
        Z z = Add<Z>("Z", new Vector3(1, 2, 3));

        Run("wait 3");
        // At time 3 the ping-pongs of length 2 stand at 1 on x and, at speed 2, at 2 on y.
        Near(new Vector3(2, 4, 3), platform.transform.position);
        Near(new Vector3(1, 2, 3), still.transform.position);
        // Z moves only the z coordinate, setting it to 0.
        Near(new Vector3(1, 2, 0), z.transform.position);
    }

    [Fact]
    public void GroundToParentRidesWhatItLandsOnButNotAWallItBumps()
    {
        CharacterController rider = Add<CharacterController>("Rider", new Vector3(0, 3, 0));
        rider.gameObject.AddComponent<GroundToParent>();
        Transform platform = Add<BoxCollider>("Platform", Vector3.zero).transform;
        platform.localScale = new Vector3(4, 1, 4);
        Add<BoxCollider>("Wall", new Vector3(-2, 3, 0));

        // The sideways move hits the wall at x -2 and does not parent the rider to it.
        rider.Move(new Vector3(-2, 0, 0));
        Assert.Null(rider.transform.parent);
        rider.Move(new Vector3(0, -2, 0));
        Assert.Same(platform, rider.transform.parent);
        platform.position = new Vector3(3, 1, 0);
        // The platform moved by (3, 1, 0), so the rider had rested at (-1, 1.5, 0) on its top and
        // was carried along with it.
        Near(new Vector3(2, 2.5f, 0), rider.transform.position);
    }

    [Fact]
    public void MenuLightsAndRaysTurnAtTheirSpeeds()
    {
        Host.Load("MainMenu");
        Run("wait 4.5");
        // A turn of 135 degrees about y maps forward (0, 0, 1) to (sin 135, 0, cos 135).
        Near(new Vector3(0.7071f, 0, -0.7071f), Find<MenuLights>("MenuLights").transform.rotation * Vector3.forward);
        Rect rays = Host.Drawn.Find(draw => draw.Text == "Rays").Rect;
        // Turned by 45 degrees, the 600 square spans 600 * sqrt(2) about its centre.
        Assert.Equal(848.5f, rays.width, 1);
        Near(new Vector2(400, 140), rays.center);

        RotateDuringLifeTime spinner = Add<RotateDuringLifeTime>("Spinner", Vector3.zero);
        spinner.RotationSpeed = 90;
        Run("wait 1");
        // 90 degrees per second for 1 s turns the x axis onto up, which is a quarter turn about z.
        Near(Vector3.up, spinner.transform.rotation * new Vector3(1, 0, 0));
    }

    [Fact]
    public void ZombieIconsHideFreeOfTheirTargetThenFollowItBobbingOrSpinning()
    {
        Transform zombie = new GameObject("Zombie").transform;
        zombie.position = new Vector3(1, 0, 0);
        AlertIcon alert = Icon<AlertIcon>(zombie);
        AnnoyedIcon annoyed = Icon<AnnoyedIcon>(zombie);
        StunnedIcon stunned = Icon<StunnedIcon>(zombie);
        // A quarter period in one second, so the sine is at its peak.
        alert.MoveFrequency = annoyed.MoveFrequency = Mathf.PI / 2;
        stunned.RotationSpeed = 90;

        zombie.position = new Vector3(5, 0, 0);
        Run("wait 1");
        // The icon follows the target to x 5. It sits at its 3-unit offset plus 1 at the peak of
        // the bob.
        Near(new Vector3(5, 4, 0), alert.transform.position);
        Near(new Vector3(7, 5, 2), annoyed.transform.position);
        Near(new Vector3(5, 3, 0), stunned.transform.position);
        // The stunned icon does not bob. It turns 90 degrees in 1 s about z.
        Near(Vector3.up, stunned.transform.rotation * new Vector3(1, 0, 0));
    }

    /// <summary>
    /// Adding the icon must leave it inactive and detached from its target, as the assertion
    /// checks, before the helper reactivates it.
    /// </summary>
    static T Icon<T>(Transform target) where T : ZombieIcon
    {
        GameObject go = new GameObject(typeof(T).Name);
        go.transform.parent = target;
        go.transform.localPosition = new Vector3(0, 3, 0);
        T icon = go.AddComponent<T>();
        Assert.False(go.activeSelf || icon.transform.parent != null);
        go.SetActive(true);
        return icon;
    }
}
