/*
 * Tests character parts: the hazard vision cone, which draws a mesh on the ground, targets
 * characters and releases its obstacle, and the collision controller, which reports touches and
 * takes, throws and breaks obstacles. It also covers movers for crowd members, the player sway and
 * a crowd carried along. Scenes are built in code: Set, from MovementTests, assigns named fields,
 * PhysicsEvents raises trigger and collision callbacks by hand, and EngineLoop steps time. Person
 * registers characters in the static CharactersComponent list, which the constructor empties
 * before each test.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static MovementTests;

/// <summary>
/// Character movers, hazard vision and character contacts with carried obstacles (issue 7).
/// </summary>
public class CharacterMovementTests : EngineTest
{
    /// <summary>
    /// Builds a character with 100 health, a BoxCollider and a team, and adds it to the shared
    /// CharactersComponent list.
    /// </summary>
    internal static CharacterBase Person(string name, CharacterTeam team, Vector3 position)
    {
        var go = new GameObject(name);
        go.transform.position = position;
        var character = go.AddComponent<CharacterBase>();
        var health = go.AddComponent<HealthComponent>();
        health.StartHealth = 100f;
        health.Initialize();
        Set(character, "_healthComponent", health);
        character.CharacterTeam = team;
        go.AddComponent<BoxCollider>();
        CharactersComponent.AddCharacter(character);
        return character;
    }

    public CharacterMovementTests()
    {
        // Iterates over a copy because RemoveCharacter changes the list being walked.
        foreach (CharacterBase c in CharactersComponent.CharactersList.ToArray()) CharactersComponent.RemoveCharacter(c);
    }

    [Fact]
    public void HazardVisionDrawsItsConeOnTheGroundTargetsALivingEnemyAndReleasesItsObstacle()
    {
        // A 50×1×50 box centred at y=-0.5, so its top face is at y=0; layer mask 1 below is
        // Unity's Default layer.
        new GameObject("Ground").AddComponent<BoxCollider>().size = new Vector3(50f, 1f, 50f);
        GameObject.Find("Ground").transform.position = new Vector3(0f, -0.5f, 0f);
        // The crane at y=5 is the vision target; the crate under it is the current obstacle, and
        // the kinematic plank below the crate is the part released after targeting.
        var crane = new GameObject("Crane").transform;
        crane.position = new Vector3(0f, 5f, 0f);
        var crate = new GameObject("Crate");
        crate.transform.SetParent(crane);
        crate.AddComponent<ColliderParent>();
        var crateCollider = crate.AddComponent<BoxCollider>();
        var plank = new GameObject("Plank").AddComponent<Rigidbody>();
        plank.isKinematic = true;
        plank.transform.SetParent(crate.transform);
        Set(plank.gameObject.AddComponent<DestructibleObject>(), "_rigidbody", plank);

        var cone = new GameObject("Cone");
        var vision = cone.AddComponent<ObstacleVision>();
        var patrolMaterial = new Material((Shader)null);
        var attackMaterial = new Material((Shader)null);
        // Precision 4 gives 4 segments: 6 vertices (the origin and 5 ray ends) and 4 triangles.
        // Refresh rate 0 redraws every frame, and the ray length and attack distance are 6 with a
        // 60° cone. The release delay is 0.5 s.
        foreach (var (field, value) in new (string, object)[] { ("_target", crane), ("_meshFilter", cone.AddComponent<MeshFilter>()),
            ("_meshRenderer", cone.AddComponent<MeshRenderer>()), ("_ground_mask", (LayerMask)1), ("_positionOffset", new Vector3(-1f, 0f, 0f)),
            ("_precision", 4), ("_refreshRate", 0f), ("_patrolMaterial", patrolMaterial), ("_attackMaterial", attackMaterial),
            ("_distanceToAttack", 6f), ("_fovAngle", 60f), ("_delayAfterTargeting", 0.5f), ("_currentObstacle", crate.transform) })
            Set(vision, field, value);
        // Only the runner is expected to be targeted; the enemy guard near it and the bystander
        // behind the cone are not.
        Person("Guard", CharacterTeam.Enemy, new Vector3(3f, 0f, 0.5f));
        Person("Bystander", CharacterTeam.Player, new Vector3(-4f, 0f, 0f));
        CharacterBase runner = Person("Runner", CharacterTeam.Player, new Vector3(3f, 0f, 0f));
        var targeting = new List<(CharacterBase, bool)>();
        vision.OnSwitchTargeting += (c, on) => targeting.Add((c, on));

        EngineLoop.RunSeconds(0.5f);

        Mesh mesh = cone.GetComponent<MeshFilter>().mesh;
        Assert.Equal(6, mesh.vertices.Length);
        // A ray that hits nothing ends at the attack distance in the cone's own space.
        Assert.Equal(new Vector3(0f, 0f, 6f), mesh.vertices[3]);
        // A fan: each triangle joins two neighbouring ray ends with the origin, vertex 0.
        Assert.Equal(new[] { 1, 2, 0, 2, 3, 0, 3, 4, 0, 4, 5, 0 }, mesh.triangles);
        // The cone sits at the crane's x and z plus the offset (-1,0,0), with y on the ground's
        // top face.
        Assert.Equal(new Vector3(-1f, 0f, 0f), cone.transform.position);
        Assert.Equal(new[] { (runner, true) }, targeting);
        // While a character is targeted, the crate's collider is off and the attack material is
        // on.
        Assert.False(crateCollider.enabled);
        Assert.Same(attackMaterial, cone.GetComponent<MeshRenderer>().sharedMaterial);
        // Still kinematic after the first 0.5 s; the next 0.5 s, the release delay, frees it.
        Assert.True(plank.isKinematic);

        EngineLoop.RunSeconds(0.5f);
        Assert.False(plank.isKinematic);
        // Redraws reuse the same Mesh object rather than making a new one.
        Assert.Same(mesh, cone.GetComponent<MeshFilter>().sharedMesh);

        // After the runner is destroyed and the vision disposed, the last event is (null, false),
        // and the plank, the crate's collider and the patrol material are all back as before.
        UnityEngine.Object.Destroy(runner.gameObject);
        EngineLoop.RunFrame();
        vision.Dispose();
        Assert.Equal((null, false), targeting[^1]);
        Assert.True(plank.isKinematic);
        Assert.True(crateCollider.enabled);
        Assert.Same(patrolMaterial, cone.GetComponent<MeshRenderer>().sharedMaterial);
    }

    [Fact]
    public void HazardVisionIgnoresListedFarAndSameTeamCharacters()
    {
        var cone = new GameObject("Cone");
        var vision = cone.AddComponent<ObstacleVision>();
        var crate = new GameObject("Crate");
        crate.AddComponent<ColliderParent>();
        CharacterBase ignored = Person("Hostage", CharacterTeam.Player, new Vector3(0f, 0f, 2f));
        Person("Guard", CharacterTeam.Enemy, new Vector3(0f, 0f, 3f));
        // Precision 2 and a 90° cone; the hostage is on the ignore list and the guard stands at
        // z=3.
        foreach (var (field, value) in new (string, object)[] { ("_target", cone.transform), ("_meshFilter", cone.AddComponent<MeshFilter>()),
            ("_meshRenderer", cone.AddComponent<MeshRenderer>()), ("_precision", 2), ("_refreshRate", 10f), ("_distanceToAttack", 6f),
            ("_fovAngle", 90f), ("_ignoreAliveCharacters", new[] { ignored.transform }), ("_currentObstacle", crate.transform) })
            Set(vision, field, value);
        var targeting = new List<CharacterBase>();
        vision.OnSwitchTargeting += (c, on) => targeting.Add(c);

        EngineLoop.RunSeconds(0.5f);
        Assert.Empty(targeting);

        // At z=8 the runner is past the attack distance of 6, so nothing is targeted.
        CharacterBase runner = Person("Runner", CharacterTeam.Player, new Vector3(0f, 0f, 8f));
        EngineLoop.RunSeconds(0.2f);
        Assert.Empty(targeting);

        runner.transform.position = new Vector3(0f, 0f, 4f);
        // Only after Initialize with the Player team is anyone targeted, and it is the Enemy
        // guard, not the Player runner now at z=4.
        vision.Initialize(cone.transform, CharacterTeam.Player);
        EngineLoop.RunSeconds(0.2f);
        Assert.Equal("Guard", targeting[0].name);
    }

    /// <summary>
    /// Builds a takable obstacle that can be taken and turns kinematic again 1 s after a throw. It
    /// is switched off before return, so it starts inactive.
    /// </summary>
    private static TakableObstacle Barrel(string name, Vector3 position, ETakableObstacleType type = ETakableObstacleType.Take)
    {
        var go = new GameObject(name);
        go.transform.position = position;
        var body = go.AddComponent<Rigidbody>();
        go.AddComponent<BoxCollider>();
        var obstacle = go.AddComponent<TakableObstacle>();
        Set(obstacle, "_rigidbody", body);
        Set(obstacle, "_canTake", true);
        Set(obstacle, "_delayToDeactivate", 1f);
        Set(obstacle, "_obstacleType", type);
        obstacle.SwitchActivity(false);
        return obstacle;
    }

    [Fact]
    public void CharacterTouchRaisesOnCollideTakesAnObstacleAndThrowsIt()
    {
        CharacterBase hero = Person("Hero", CharacterTeam.Player, Vector3.zero);
        var heroBody = hero.gameObject.AddComponent<Rigidbody>();
        heroBody.isKinematic = true;
        var hand = new GameObject("Hand").AddComponent<AutoTakeComponent>();
        hand.transform.SetParent(hero.transform);
        hand.transform.localPosition = new Vector3(0.5f, 1f, 0f);
        // Hero and hand bodies are kinematic; the grip sits at the hand's origin because SetParent
        // keeps local values with false.
        hand.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        var grip = new GameObject("Grip").transform;
        grip.SetParent(hand.transform, false);
        Set(hand, "_takePoint", grip);
        var collision = hero.gameObject.AddComponent<CharacterCollisionController>();
        Set(collision, "_character", hero);
        Set(collision, "_takeComponents", new[] { hand });
        CharacterBase guard = Person("Guard", CharacterTeam.Enemy, new Vector3(1f, 0f, 0f));
        TakableObstacle barrel = Barrel("Barrel", new Vector3(1.5f, 1f, 0f));
        var touched = new List<CharacterBase>();
        var taken = new List<TakableObstacle>();
        var thrown = new List<TakableObstacle>();
        collision.OnCollide += touched.Add;
        collision.OnTakeObstacle += taken.Add;
        collision.OnThrowObstacle += thrown.Add;
        collision.Initialize();
        // After Initialize the hand carries a trigger SphereCollider, the reach that the events
        // below use.
        var reach = hand.GetComponent<SphereCollider>();
        Assert.True(reach.isTrigger);

        // A faked trigger enter with the enemy guard raises OnCollide with that guard.
        PhysicsEvents.Enter(reach, guard.GetComponent<Collider>());
        Assert.Contains(guard, touched);

        // Half a second after the barrel enters the reach it is taken: parented to the grip,
        // placed at it and held by a FixedJoint.
        PhysicsEvents.Enter(reach, barrel.GetComponent<Collider>());
        EngineLoop.RunSeconds(0.5f);
        Assert.Equal(new[] { barrel }, taken);
        Assert.Same(grip, barrel.transform.parent);
        Assert.Equal(grip.position, barrel.transform.position);
        Assert.NotNull(barrel.GetComponent<FixedJoint>());

        // Within 0.2 s the throw unparents the barrel, removes the joint and moves it past z=0.1
        // with a non-kinematic body; the 1 s delay then makes it kinematic again.
        collision.ThrowObstacle();
        EngineLoop.RunSeconds(0.2f);
        Assert.Equal(new[] { barrel }, thrown);
        Assert.Null(barrel.transform.parent);
        Assert.Null(barrel.GetComponent<FixedJoint>());
        Assert.True(barrel.transform.position.z > 0.1f);
        Assert.False(barrel.Rigidbody.isKinematic);
        EngineLoop.RunSeconds(1f);
        Assert.True(barrel.Rigidbody.isKinematic);
    }

    [Fact]
    public void SolidHitsBreakTakableObstaclesButNotCollisionOnesAndEmptyHandsThrowNothing()
    {
        CharacterBase hero = Person("Hero", CharacterTeam.Player, Vector3.zero);
        var hand = new GameObject("Hand").AddComponent<AutoTakeComponent>();
        hand.transform.SetParent(hero.transform);
        Set(hand, "_takePoint", hand.transform);
        var collision = hero.gameObject.AddComponent<CharacterCollisionController>();
        Set(collision, "_takeComponents", new[] { hand });
        collision.Initialize();
        var thrown = new List<TakableObstacle>();
        collision.OnThrowObstacle += thrown.Add;
        TakableObstacle crate = Barrel("Crate", new Vector3(0.5f, 0f, 0f));
        TakableObstacle wall = Barrel("Wall", new Vector3(-0.5f, 0f, 0f), ETakableObstacleType.Collision);

        // Solid collisions break the Take-type crate but not the Collision-type wall, and a throw
        // with nothing held raises no OnThrowObstacle.
        PhysicsEvents.Collide(hero.GetComponent<Collider>(), crate.GetComponent<Collider>());
        PhysicsEvents.Collide(hero.GetComponent<Collider>(), wall.GetComponent<Collider>());
        collision.ThrowObstacle();

        Assert.True(crate.IsDead);
        Assert.False(wall.IsDead);
        Assert.Empty(thrown);

        CharacterBase bare = Person("Bare", CharacterTeam.Player, new Vector3(5f, 0f, 0f));
        var bareCollision = bare.gameObject.AddComponent<CharacterCollisionController>();
        // With no take components, a trigger enter with the box raises no OnTakeObstacle.
        Set(bareCollision, "_takeComponents", new AutoTakeComponent[0]);
        bareCollision.Initialize();
        var taken = new List<TakableObstacle>();
        bareCollision.OnTakeObstacle += taken.Add;
        TakableObstacle box = Barrel("Box", new Vector3(5f, 0f, 0f));
        PhysicsEvents.Enter(bare.GetComponent<Collider>(), box.GetComponent<Collider>());
        Assert.Empty(taken);
    }

    [Fact]
    public void ThrowDuringTheTakeJumpLeavesTheObstacleWhereItIsThrown()
    {
        CharacterBase hero = Person("Hero", CharacterTeam.Player, Vector3.zero);
        var hand = new GameObject("Hand").AddComponent<AutoTakeComponent>();
        hand.transform.SetParent(hero.transform);
        var grip = new GameObject("Grip").transform;
        grip.SetParent(hand.transform, false);
        TakableObstacle rock = Barrel("Rock", new Vector3(3f, 0f, 0f));
        Set(hand, "_takePoint", grip);
        Set(hand, "_defaultTakableObstacle", rock);
        var collision = hero.gameObject.AddComponent<CharacterCollisionController>();
        Set(collision, "_takeComponents", new[] { hand });

        // The controller is never initialized and the hand only has a default obstacle; half a
        // second after the throw the rock is still at its starting point.
        collision.ThrowObstacle();
        EngineLoop.RunSeconds(0.5f);
        Assert.Equal(new Vector3(3f, 0f, 0f), rock.transform.position);
    }

    [Fact]
    public void MoverOfAFreeCrowdOrIgnoringItsBodyDrivesNoBody()
    {
        var crowd = new GameObject("Crowd").AddComponent<CrowdController>();
        // The first half-second runs with a free crowd and the second with IgnoreRigidBody set; at
        // the end the body has zero velocity and x is still 0, so neither phase moved it.
        crowd.IsFree = true;
        var member = new GameObject("Member");
        member.transform.SetParent(crowd.transform);
        var body = member.AddComponent<Rigidbody>();
        body.isKinematic = true;
        var mover = member.AddComponent<MoveController>();
        mover.Initialize();
        var point = new GameObject("Exit").transform;
        point.position = new Vector3(3f, 0f, 0f);
        mover.ToMovePoint(new MoveTargetInfo(point, Vector3.zero));
        EngineLoop.RunSeconds(0.5f);

        crowd.IsFree = false;
        mover.IgnoreRigidBody = true;
        EngineLoop.RunSeconds(0.5f);
        Assert.Equal(Vector3.zero, body.velocity);
        Assert.Equal(0f, member.transform.position.x);
    }

    /// <summary>
    /// Speed in the ground plane, leaving out the vertical part of the velocity.
    /// </summary>
    private static float Horizontal(Rigidbody body) => new Vector3(body.velocity.x, 0f, body.velocity.z).magnitude;

    [Fact]
    public void PlayerSwaysOutOfTheCrowdAtReducedSpeedAndComesBackAtItsStartSpeed()
    {
        var go = new GameObject("Player");
        go.transform.position = new Vector3(0f, 0f, 2f);
        var body = go.AddComponent<Rigidbody>();
        var player = go.AddComponent<PlayerMovementController>();
        // The moving speed is 6, yet both checks read a horizontal speed of 1 with z held at 2, so
        // the sway runs along x.
        Set(player, "_movingSpeed", 6f);
        int backInCrowd = 0;
        Action onBack = () => backInCrowd++;
        // The handler is on a static event, so the finally block removes it and disposes the
        // player even when an assert fails.
        Events.MoveBackToCrowdEvent.OnEvent += onBack;
        try
        {
            player.Initialize();
            player.SetActive(true);

            EngineLoop.RunSeconds(1f);
            Assert.Equal(1f, Horizontal(body), 3);
            Assert.Equal(2f, go.transform.position.z, 3);
            Assert.Equal(0, backInCrowd);

            // 2.8 s later MoveBackToCrowdEvent has been raised once, and speed and z match the
            // first check again.
            EngineLoop.RunSeconds(2.8f);
            Assert.Equal(1, backInCrowd);
            Assert.Equal(1f, Horizontal(body), 3);
            Assert.Equal(2f, go.transform.position.z, 3);
        }
        finally
        {
            Events.MoveBackToCrowdEvent.OnEvent -= onBack;
            player.Dispose();
        }
    }

    [Fact]
    public void CharacterMoverCarriesItsCrowdWhileTheCrowdMoves()
    {
        var crowd = new GameObject("Crowd");
        var crowdBody = crowd.AddComponent<Rigidbody>();
        var crowdMover = crowd.AddComponent<CrowdMoveController>();
        // The crowd's mover drives the crowd's own transform, and the CrowdController is wired to
        // that mover.
        Set(crowdMover, "_rootTransform", crowd.transform);
        Set(crowd.AddComponent<CrowdController>(), "_moveController", crowdMover);
        var member = new GameObject("Member");
        member.transform.SetParent(crowd.transform);
        var memberBody = member.AddComponent<Rigidbody>();
        var mover = member.AddComponent<MoveController>();
        mover.Initialize();
        var point = new GameObject("Exit").transform;
        point.position = new Vector3(3f, 0f, 0f);

        // While the crowd is not moving, the member's own body goes to about x=3 and the crowd
        // stays at 0.
        mover.ToMovePoint(new MoveTargetInfo(point, Vector3.zero));
        EngineLoop.RunSeconds(1f);
        Assert.Equal(0f, crowd.transform.position.x);
        Assert.InRange(memberBody.position.x, 3f, 3.2f);

        // With the crowd moving, an order for x=6 brings the crowd's body to about 6 while the
        // member keeps a local x of about 3; the mover's Target is cleared afterwards.
        crowdMover.IsMove = true;
        point.position = new Vector3(6f, 0f, 0f);
        mover.ToMovePoint(new MoveTargetInfo(point, Vector3.zero));
        EngineLoop.RunSeconds(1.5f);
        Assert.InRange(crowdBody.position.x, 6f, 6.2f);
        Assert.InRange(member.transform.localPosition.x, 3f, 3.2f);
        Assert.Null(mover.Target);
    }
}
