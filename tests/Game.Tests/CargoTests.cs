/*
 * Tests for four parts of the cargo flow: choosing cargo, the loaders that drop the chosen set
 * onto the trailer, pieces landing until game over, and per-level materials. Each test writes
 * GlobalConstant statics such as currentLevel and cargoitems before switching the component on,
 * and then moves the test engine's clock with Step or Run. Levels form groups of three. level / 3
 * picks one of five groups and level % 3 picks a place inside the group. Level 15 falls outside
 * every group, and the tests expect it to change nothing.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CargoTests : EngineTest
{
    /// <summary>
    /// Returns n separate inactive objects, so any activeSelf that is true later was switched on by
    /// the code under test.
    /// </summary>
    static GameObject[] Off(int n)
    {
        return Enumerable.Range(0, n).Select(i => { GameObject g = new GameObject("o" + i); g.SetActive(false); return g; }).ToArray();
    }

    static int Price(int group, int j)
    {
        return (group + 1) * 100 + j;
    }

    static int[] Prices(int group)
    {
        // Nine prices per group, one for each level in the group times each of the three choices.
        // The index used is level % 3 * 3 + choice - 1, which runs from 0 to 8.
        return Enumerable.Range(0, 9).Select(j => Price(group, j)).ToArray();
    }

    [Fact]
    public void J44_CargoChoiceSetsCountPriceAndShowsTheCargo()
    {
        for (int level = 0; level <= 15; level++)
        {
            GlobalConstant.currentLevel = level;
            // -1 cannot be a price here, so at level 15 it shows that ok never wrote pricemoney.
            GlobalConstant.pricemoney = -1;
            Selectcargoitem s = Make<Selectcargoitem>();
            s.cargopanels = Off(5);
            s.cargoobj = Off(15);
            s.tickimage = Off(15);
            s.pickup = Off(1)[0];
            s.pricetxt = Off(15).Select(g => g.AddComponent<Text>()).ToArray();
            s.cargopricep1 = Prices(0);
            s.cargopricep2 = Prices(1);
            s.cargopricep3 = Prices(2);
            s.cargopricep4 = Prices(3);
            s.cargopricep5 = Prices(4);
            s.gameObject.SetActive(true);
            Engine.Step();
            // g0 is the first of the group's three slots in the 15-long arrays, and sub is the
            // first of the level's three prices. For level 7: g0 = 6 and sub = 3, so choice 2
            // expects cargopricep3[4] = 304, shown in pricetxt[7].
            int g0 = level / 3 * 3, sub = level % 3 * 3;
            // After one step some cargo panel must be visible for levels 0 to 14, and none for
            // level 15.
            Assert.Equal(level < 15, s.cargopanels.Any(p => p.activeSelf));
            for (int i = 1; i <= 3; i++)
            {
                // Choices are 1-based and each one is confirmed with ok, so every pass checks a
                // choice followed by a confirmation.
                s.selectcargobtn(i);
                s.ok();
                if (level == 15)
                {
                    // At level 15 a choice writes no count, no price and no text anywhere.
                    Assert.Equal(0, GlobalConstant.cargoitems);
                    Assert.Equal(-1, GlobalConstant.pricemoney);
                    Assert.All(s.pricetxt, t => Assert.Equal("", t.text));
                    continue;
                }
                Assert.Equal("$" + Price(level / 3, sub + i - 1), s.pricetxt[g0 + i - 1].text);
                Assert.Equal(i, GlobalConstant.cargoitems);
                Assert.Equal(Price(level / 3, sub + i - 1), GlobalConstant.pricemoney);
                // Only the chosen tick within this group's three slots must be on. Ticks of other
                // groups are not checked.
                Assert.Equal(new[] { i == 1, i == 2, i == 3 }, s.tickimage.Skip(g0).Take(3).Select(t => t.activeSelf));
                Assert.True(s.cargoobj[g0 + i - 1].activeSelf);
                Assert.True(s.pickup.activeSelf);
                // Confirming hides the group's panel and shows the pickup object.
                Assert.False(s.cargopanels[level / 3].activeSelf);
            }
        }
    }

    // a loader (ANIMATION or Loadanimation) with 15 cargo sets of two pieces each and a trailer
    static dynamic Loader(System.Type type, out GameObject trailer)
    {
        // dynamic lets one helper fill the same-named fields on either loader type. A field
        // missing on one type fails only at run time.
        trailer = new GameObject("TrailerObj");
        GameObject go = new GameObject("loader");
        go.SetActive(false);
        dynamic l = go.AddComponent(type);
        l.slap = new GameObject("slap", typeof(Animator));
        // The slap Animator starts disabled so the test can see the moment the loader enables it.
        l.slap.GetComponent<Animator>().enabled = false;
        l.camer = new GameObject("camer");
        l.controls = Off(1)[0];
        l.cargoactive = new GameObject("inspector");
        // Each of the 15 sets is an objectsize whose size array holds two kinematic bodies, so a
        // release shows up as isKinematic becoming false.
        l.cargoitems = Enumerable.Range(0, 15).Select(i =>
        {
            objectsize set = new GameObject("set" + i).AddComponent<objectsize>();
            set.size = new[] { new GameObject("a", typeof(Rigidbody)), new GameObject("b", typeof(Rigidbody)) };
            foreach (GameObject p in set.size) p.GetComponent<Rigidbody>().isKinematic = true;
            return set.gameObject;
        }).ToArray();
        return l;
    }

    [Fact]
    public void J45_LoadingDropsTheChosenCargoOntoTheTrailerAndHandsOverControls()
    {
        // Level 7 with a count of 2 selects set 7 / 3 * 3 + 2 - 1 = 7.
        GlobalConstant.currentLevel = 7;
        GlobalConstant.cargoitems = 2;
        dynamic l = Loader(typeof(Loadanimation), out GameObject trailer);
        l.gameObject.SetActive(true);
        Engine.Step();
        GameObject[] pieces = l.cargoitems[7].GetComponent<objectsize>().size;
        Assert.Same(l.cargoitems[7], l.cargoactive);
        // The clock totals give the timeline. The animator is still off at 1.2 s and on by 1.3 s.
        // The pieces are dynamic and unparented by 2.3 s and under the trailer by 2.8 s. The
        // camera is on at 3.5 s. By 3.6 s the camera is off, the controls are on and the loader
        // has switched itself off.
        Engine.Run(1.2f);
        Assert.False(l.slap.GetComponent<Animator>().enabled);
        Engine.Run(0.1f);
        Assert.True(l.slap.GetComponent<Animator>().enabled);
        Engine.Run(1f);
        Assert.All(pieces, p => Assert.False(p.GetComponent<Rigidbody>().isKinematic));
        Assert.Null(pieces[0].transform.parent);
        Engine.Run(0.5f);
        Assert.All(pieces, p => Assert.Same(trailer.transform, p.transform.parent));
        // totalcargoitems equals the two pieces of the chosen set, which the game-over test then
        // counts down.
        Assert.Equal(2, GlobalConstant.totalcargoitems);
        Engine.Run(0.7f);
        Assert.True(l.camer.activeSelf);
        Engine.Run(0.1f);
        Assert.False(l.camer.activeSelf);
        Assert.True(l.controls.activeSelf);
        Assert.False(l.gameObject.activeSelf);
    }

    [Fact]
    public void J45_CargoSetByLevelGroupAndCountElseInspectorValue()
    {
        // Both loader types must follow the same rule across all 2 × 16 × 4 = 128 cases.
        foreach (System.Type type in new[] { typeof(ANIMATION), typeof(Loadanimation) })
        {
            for (int level = 0; level <= 15; level++)
            {
                for (int count = 0; count <= 3; count++)
                {
                    GlobalConstant.currentLevel = level;
                    GlobalConstant.cargoitems = count;
                    dynamic l = Loader(type, out GameObject trailer);
                    GameObject inspector = l.cargoactive;
                    l.gameObject.SetActive(true);
                    Engine.Step();
                    // The expected index is level / 3 * 3 + count - 1; for example, level 13 with
                    // count 3 gives 14. A count of 0, or level 15, leaves the object that was
                    // assigned before activation.
                    Assert.Same(level < 15 && count > 0 ? l.cargoitems[level / 3 * 3 + count - 1] : inspector, l.cargoactive);
                    // Everything is destroyed at once so that objects from this case do not stay
                    // in the scene for the next one.
                    foreach (GameObject g in l.cargoitems) Object.DestroyImmediate(g);
                    Object.DestroyImmediate(l.gameObject);
                    Object.DestroyImmediate(trailer);
                }
            }
        }
    }

    [Fact]
    public void J45_AnimationDropsTheCargoOntoTheTrailer()
    {
        // Level 13 with count 3 selects set 14. ANIMATION is expected to release it by 2.3 s, like
        // Loadanimation, and to parent it 0.5 s later.
        GlobalConstant.currentLevel = 13;
        GlobalConstant.cargoitems = 3;
        dynamic l = Loader(typeof(ANIMATION), out GameObject trailer);
        l.gameObject.SetActive(true);
        Engine.Run(2.3f);
        GameObject[] pieces = l.cargoitems[14].GetComponent<objectsize>().size;
        Assert.True(l.slap.GetComponent<Animator>().enabled);
        Assert.All(pieces, p => Assert.False(p.GetComponent<Rigidbody>().isKinematic));
        Assert.Null(pieces[0].transform.parent);
        Engine.Run(0.5f);
        Assert.All(pieces, p => Assert.Same(trailer.transform, p.transform.parent));
    }

    [Fact]
    public void J46_GameOverTwoSecondsAfterTheLastPieceLands()
    {
        // An object named ObjectFall must exist because a landed piece is reparented under it.
        new GameObject("ObjectFall");
        Collider ground = new GameObject("ground", typeof(Collider)).GetComponent<Collider>();
        // Only the collider tagged ground counts as a landing. The untagged wall hit sent first
        // must change nothing.
        ground.tag = "ground";
        Collider wall = new GameObject("wall", typeof(Collider)).GetComponent<Collider>();
        GameObject[] pieces = Enumerable.Range(0, 2).Select(i => new GameObject("piece", typeof(Rigidbody), typeof(gameover))).ToArray();
        GlobalConstant.totalcargoitems = 2;
        Engine.Step();
        pieces[0].SendMessage("OnCollisionEnter", new Collision(wall));
        pieces[0].SendMessage("OnCollisionEnter", new Collision(ground));
        Engine.Step();
        // One landing lowers the count from 2 to 1, removes that piece's Rigidbody and reparents
        // the piece. The other piece keeps its body.
        Assert.Equal(1, GlobalConstant.totalcargoitems);
        Assert.Null(pieces[0].GetComponent<Rigidbody>());
        Assert.Equal("ObjectFall", pieces[0].transform.parent.name);
        Assert.NotNull(pieces[1].GetComponent<Rigidbody>());
        // Three seconds with a piece still unlanded must not end the game.
        Engine.Run(3f);
        Assert.False(GlobalConstant.isGameOver);
        pieces[1].SendMessage("OnCollisionEnter", new Collision(ground));
        // The bracket from 1.98 s to 2.02 s pins game over to two seconds after the last landing.
        Engine.Run(1.98f);
        Assert.False(GlobalConstant.isGameOver);
        Engine.Run(0.04f);
        Assert.True(GlobalConstant.isGameOver);
    }

    [Fact]
    public void J47_MaterialsAndSkyboxFollowTheLevel()
    {
        // Rows are picked by level % 5, giving the textures of the four materials and the colour
        // of material 1, while the skybox cycles by level % 3. For level 7, that is skybox[1] and
        // textures 3, 4, 5, 3.
        int[][] tex = { new[] { 0, 1, 2, 0 }, new[] { 15, 16, 17, 15 }, new[] { 3, 4, 5, 3 }, new[] { 7, 7, 8, 6 }, new[] { 9, 10, 11, 9 } };
        Color[] second = { new Color32(111, 140, 48, 255), new Color32(123, 123, 123, 255), new Color32(144, 138, 138, 255), new Color32(156, 150, 150, 255), new Color(1, 1, 1, 1) };
        for (int level = 0; level <= 15; level++)
        {
            // Clearing the skybox lets level 15 show that nothing was assigned.
            RenderSettings.skybox = null;
            GlobalConstant.currentLevel = level;
            texturechange t = Make<texturechange>();
            t.textures = Enumerable.Range(0, 18).Select(i => new Texture()).ToArray();
            t.material = Enumerable.Range(0, 4).Select(i => new Material()).ToArray();
            t.skybox = Enumerable.Range(0, 3).Select(i => new Material()).ToArray();
            // The asserts follow activation with no Step, so the assignments must happen during
            // activation itself.
            t.gameObject.SetActive(true);
            if (level == 15)
            {
                Assert.Null(RenderSettings.skybox);
                Assert.All(t.material, m => Assert.Null(m.mainTexture));
                continue;
            }
            Assert.Same(t.skybox[level % 3], RenderSettings.skybox);
            Assert.Equal(tex[level % 5].Select(i => t.textures[i]), t.material.Select(m => m.mainTexture));
            Assert.Equal(second[level % 5], t.material[1].color);
        }
    }
}
