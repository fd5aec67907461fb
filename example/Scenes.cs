/*
 * Builds each scene in code by creating named objects in a set order, attaching the components and
 * scripts the game reads, and wiring script fields either directly or through fill. Order matters
 * in two ways. Children are created in the index order that scripts read with GetChild, and shared
 * objects must exist before fill or Scene looks them up by name, or else a second object of that
 * name is made. The engine calls Menu or Game at the end of a frame, after the old scene's root
 * objects are removed, and the new scripts start on the next frame.
 */
using System;
using System.Linq;
using System.Reflection;
using DragonBones;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The two scenes, built in code with blank placeholder objects: every object, name, tag, child
/// index and public field that the scripts look up is there.
/// </summary>
public static class Scenes
{
    /// <summary>Scene 0: the menu.</summary>
    public static void Menu()
    {
        obj("multyResolution").AddComponent<multyResolution>();
        obj("adss").AddComponent<adss>();
        // Tagged Player, the tag that scripts search for.
        obj("Player", null, typeof(UnityArmatureComponent)).tag = "Player";
        foreach (string side in new[] { "left", "center", "right" })
        {
            GameObject carousel = obj(side);
            // Each carousel gets five children, side0 to side4; only the center ones carry an
            // armature.
            for (int i = 0; i < 5; i++) obj(side + i, carousel, side == "center" ? new[] { typeof(UnityArmatureComponent) } : new Type[0]);
        }
        // chooseC starts inactive, so its whole subtree is inactive in the hierarchy even though
        // its children are created active; only the owned markers are switched off themselves.
        GameObject chooseC = obj("chooseC", null, false);
        for (int p = 0; p < 5; p++)
        {
            GameObject character = obj("chooseC" + p, chooseC);
            for (int c = 0; c < 5; c++)
            {
                GameObject costume = obj("p" + p + "costume" + c, character);
                GameObject price = obj("p" + p + "costume" + c + "price", costume);
                obj("coin", price);
                obj("p" + p + "costume" + c + "priceText", price, typeof(Text));
                obj("p" + p + "costume" + c + "owned", costume, false);
            }
        }
        GameObject chooseChest = obj("chooseChest", null, false);
        GameObject chestinRandom = obj("chestinRandom", chooseChest, typeof(Animator));
        // Thirty rewards, reward0 to reward29, all hidden under the chest animator.
        for (int i = 0; i < 30; i++) obj("reward" + i, chestinRandom, false);

        // fill runs before the components below are added because fill is what creates the objects
        // named by mainMenu's fields; a textMyMoney field, for example, gets the object
        // textMyMoney.
        mainMenu menu = fill(obj("mainMenu").AddComponent<mainMenu>());
        foreach (GameObject text in menu.textSkillCount.Append(menu.textMyMoney).Append(menu.textPlayerCounts)) text.AddComponent<Text>();
        menu.bganim.AddComponent<Animator>();
        menu.chestObj.AddComponent<UnityArmatureComponent>();
        hide(menu.window1, menu.preload, menu.infoSkills, menu.chooseDonate);
        // The first five section buttons stay visible; those from index 5 on are hidden.
        hide(menu.buttonsRazdel.Skip(5).ToArray());
        // In every run of eight costume buttons the last four are hidden: indices 0-3 and 8-11
        // stay, while 4-7 and 12-15 go.
        hide(menu.btncostumes.Where((b, i) => i % 8 >= 4).ToArray());
    }

    /// <summary>Scene 1: the game.</summary>
    public static void Game()
    {
        obj("multyResolution").AddComponent<multyResolution>();
        GameObject sounds = obj("Sounds");
        for (int i = 0; i < 12; i++) obj("sound" + i, sounds, typeof(AudioSource));
        obj("AudioSwipe", null, typeof(AudioSource));
        obj("anim_cr10", null, typeof(UnityArmatureComponent));
        obj("anim_cr100", null, typeof(UnityArmatureComponent));

        // Player children player0 to player4 are children 0 to 4, and hp is child 5, the index
        // SvinBoss reads for the health armature.
        GameObject player = obj("Player", null, typeof(FixedJoint2D), typeof(BoxCollider2D));
        player.tag = "Player";
        player.transform.position = new Vector3(0, -2.57f, 0);
        for (int i = 0; i < 5; i++) obj("player" + i, player, typeof(UnityArmatureComponent));
        obj("hp", player, typeof(UnityArmatureComponent));
        player.AddComponent<playerAll>();

        GameObject camera = obj("MainCamera", null, typeof(Camera), typeof(Grayscale));
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -6.5f);
        // The grayscale effect starts switched off.
        camera.GetComponent<Grayscale>().enabled = false;
        // fill gives parallax its object fields; lookAt is a Transform, so fill skips it and it is
        // set here.
        fill(camera.AddComponent<parallax>()).lookAt = player.transform;

        // Host.swipe uses this tagged object as the finger.
        obj("Swipe", null, typeof(BoxCollider2D)).tag = "Swipe";
        GameObject tower = obj("base", null, typeof(BoxCollider2D), typeof(Rigidbody2D));
        tower.tag = "BlockStand";
        // The static base the blocks stand on, tagged BlockStand.
        tower.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        fill(obj("sup_07", null, typeof(Rigidbody2D), typeof(BoxCollider2D)).AddComponent<skill6Test>());
        hide(obj("supEO", null, typeof(Animator), typeof(UnityArmatureComponent)));
        obj("b08", null, typeof(Animator));
        obj("range", null, typeof(BoxCollider2D)).AddComponent<skill6>();
        for (int i = 1; i <= 4; i++)
        {
            GameObject effect = obj("SH" + i);
            obj("SH" + i + "a", effect);
            obj("SH" + i + "b", effect);
        }
        obj("skills").AddComponent<skills>();
        // lose is made inactive; testLevel1 shows it when a run ends.
        obj("testLevel1").AddComponent<testLevel1>().lose = obj("lose", null, false);
        obj("b1", null, typeof(Button));
        // These exist before block and fill run, so Scene finds them instead of making new ones.
        // Every block's blocksStand.effect is this one effect, SvinBoss's b1 and b2 fields get b1
        // (with its Button) and b2, and its boom array gets boom0 to boom2.
        hide(obj("b2"), obj("effect"), obj("oneShot"), obj("Hpbarbg"), obj("boom0"), obj("boom1"), obj("boom2"));

        GameObject gameplayObj = obj("gameplay");
        gameplay game = gameplayObj.AddComponent<gameplay>();
        // The four block kinds differ only in the name of their projectile template. They are
        // assigned before fill, so fill leaves them as they are.
        game.block = block("block", "b", player);
        game.block2 = block("block2", "c", player);
        game.block3 = block("block3", "bb", player);
        game.block4 = block("block4", "e", player);
        // clone starts as the first block kind and is set before fill, which would otherwise make
        // a new object named clone.
        game.clone = game.block;
        fill(game);
        // fill has made pauseBtn, pauseOkno and textScore by now, so components can be added to
        // them.
        game.pauseBtn.AddComponent<Animator>();
        game.pauseOkno.AddComponent<Animator>();
        game.textScore.AddComponent<Text>();
        hide(game.pauseBtn, game.pauseImage, game.steps, game.text1, game.text2, game.textStep, game.preload);

        GameObject miniTrigger = obj("miniBossTrigger", null, typeof(BoxCollider2D));
        GameObject miniHpbar = obj("miniHpbar", null, false, typeof(SpriteRenderer));
        // Both mini-bosses hang under one trigger with 20 children each, with the projectile at
        // child 17.
        GameObject mini1 = boss("miniBoss1", miniTrigger, 20, 17, "mb1");
        GameObject mini2 = boss("miniBoss2", miniTrigger, 20, 17, "mb2");
        foreach (GameObject mini in new[] { mini1, mini2 })
        {
            // Child 0 gets an Animator, and child 18 gets the two blast effects.
            mini.transform.GetChild(0).gameObject.AddComponent<Animator>();
            obj("blast", mini.transform.GetChild(18).gameObject);
            obj("blast2", mini.transform.GetChild(18).gameObject);
            // Both mini-bosses share one health bar, set before fill so fill keeps it.
            mini.AddComponent<miniBosses>().Hpbar = miniHpbar;
            fill(mini.GetComponent<miniBosses>());
        }
        miniTrigger.AddComponent<MiniBoss>().bosses = new[] { mini1, mini2 };

        GameObject svinTrigger = obj("svinTrigger", null, typeof(BoxCollider2D));
        GameObject svin = boss("SvinBoss", svinTrigger, 11, 9, "svin");
        svin.AddComponent<SvinBoss>().Hpbar = obj("svinHpbar", null, false, typeof(Image));
        fill(svin.GetComponent<SvinBoss>());
        // svin fills both slots of bosses.
        svinTrigger.AddComponent<MiniBoss>().bosses = new[] { svin, svin };

        GameObject endTrigger = obj("endTrigger", null, typeof(BoxCollider2D));
        GameObject end = boss("EndBoss", endTrigger, 11, 9, "end");
        EndBoss endBoss = end.AddComponent<EndBoss>();
        endBoss.Hpbar = obj("endHpbar", null, false, typeof(Image));
        fill(endBoss);
        // The first six skill buttons get a Button, and any after them are hidden.
        foreach (GameObject skillButton in endBoss.bSkills.Take(6)) skillButton.AddComponent<Button>();
        hide(endBoss.bSkills.Skip(6).ToArray());
        endTrigger.AddComponent<MiniBoss>().bosses = new[] { end, end };
    }

    /// <summary>A block kind: the root gameplay clones, the falling body, and the block that is swiped
    /// with its 21 pieces, the projectile template under piece 17.</summary>
    static GameObject block(string name, string shot, GameObject player)
    {
        // The root is an inactive template at y 3 that gameplay clones. The falling body below it
        // starts kinematic with mass 100.
        GameObject root = obj(name, null, false);
        root.transform.position = new Vector3(0, 3, 0);
        GameObject body = obj("falling", root, typeof(Animator), typeof(Rigidbody2D), typeof(BoxCollider2D));
        body.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        body.GetComponent<Rigidbody2D>().mass = 100;
        blocksStand stand = body.AddComponent<blocksStand>();
        stand.player = player;
        // effect already exists, made in Game before any block, so all four kinds share it.
        stand.effect = Scene("effect");
        GameObject target = obj("target", body, typeof(BoxCollider2D));
        // The pieces are named piece0 to piece20, except child 16, which is named text; scripts
        // reach them by index.
        for (int i = 0; i < 21; i++) obj(i == 16 ? "text" : "piece" + i, target);
        UnityEngine.Transform pieces = target.transform;
        pieces.GetChild(16).gameObject.AddComponent<TextMesh>();
        hide(pieces.GetChild(16).gameObject);
        obj("blast", pieces.GetChild(19).gameObject);
        obj("blast2", pieces.GetChild(19).gameObject);
        // The projectile template is inactive, sits under piece 17 and is tagged Groud.
        GameObject projectile = obj(shot, pieces.GetChild(17).gameObject, false, typeof(Rigidbody2D), typeof(BoxCollider2D));
        projectile.tag = "Groud";
        projectile.AddComponent<shootObj>();
        // text is set before fill, so fill fills only the other fields.
        target.AddComponent<blocks>().text = pieces.GetChild(16).gameObject;
        fill(target.GetComponent<blocks>());
        return root;
    }

    /// <summary>A boss template under its trigger, with its projectile template at child shotAt.</summary>
    static GameObject boss(string name, GameObject trigger, int children, int shotAt, string shot)
    {
        // The boss root is inactive and sits under its trigger, at the trigger's position. Child i
        // is named part plus i, except at shotAt, where the projectile template goes; SvinBoss,
        // for example, has 11 children with svin at 9.
        GameObject root = obj(name, trigger, false, typeof(Animator), typeof(BoxCollider2D));
        for (int i = 0; i < children; i++)
            if (i == shotAt)
            {
                GameObject projectile = obj(shot, root, typeof(Rigidbody2D), typeof(BoxCollider2D));
                projectile.tag = "Groud";
                projectile.AddComponent<shootObj>();
            }
            else obj("part" + i, root);
        return root;
    }

    /// <summary>
    /// Objects made without an active flag start active; a call such as obj(name, parent, false)
    /// picks the bool overload instead.
    /// </summary>
    static GameObject obj(string name, GameObject parent = null, params Type[] components) => obj(name, parent, true, components);

    static GameObject obj(string name, GameObject parent, bool active, params Type[] components)
    {
        var o = new GameObject(name);
        o.SetActive(active);
        // A child starts at its parent's position, while root objects keep the origin.
        if (parent) o.transform.position = parent.transform.position;
        o.transform.SetParent(parent?.transform);
        foreach (Type c in components) o.AddComponent(c);
        return o;
    }

    /// <summary>
    /// Reuses the newest object of that name, inactive ones included; otherwise it makes an active
    /// root object.
    /// </summary>
    static GameObject Scene(string name) => Host.Find(name, true) ?? obj(name);

    static void hide(params GameObject[] objects)
    {
        foreach (GameObject o in objects) o.SetActive(false);
    }

    /// <summary>Gives each empty public object field of the script the scene object of its name, made
    /// where there is none yet (arrays: the name and the index).</summary>
    static T fill<T>(T script) where T : MonoBehaviour
    {
        // Only fields that the script's own class declares are filled, and a GameObject or
        // AudioSource field that is already set is left alone.
        foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            if (field.FieldType == typeof(GameObject) && field.GetValue(script) == null) field.SetValue(script, Scene(field.Name));
            if (field.FieldType == typeof(AudioSource) && field.GetValue(script) == null)
            {
                GameObject source = Scene(field.Name);
                // Reuses an AudioSource already on the named object, such as AudioSwipe, and adds
                // one otherwise.
                field.SetValue(script, source.GetComponent<AudioSource>() ?? source.AddComponent<AudioSource>());
            }
            // Arrays are filled only when the script itself created them, so a null array stays
            // null. Each empty slot i gets the object named by the field name plus i.
            if (field.GetValue(script) is GameObject[] array)
                for (int i = 0; i < array.Length; i++) array[i] ??= Scene(field.Name + i);
        }
        return script;
    }
}
