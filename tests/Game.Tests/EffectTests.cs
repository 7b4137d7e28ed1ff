/*
 * Tests for small effect, timing, camera, scroll and sound components. Each one is built inactive,
 * switched on, and checked after moving the test engine's clock. Timed actions are bracketed just
 * before and just after the expected moment, for example 0.28 s and 0.32 s for a 0.3 s delay.
 * Trigger and collision handlers are called directly with SendMessage, outside the physics step.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class EffectTests : EngineTest
{
    static AudioClip Clip(string name)
    {
        // A one-second mono clip (44100 samples at 44100 Hz); its content does not matter, only
        // that the audio sources have something to play.
        return AudioClip.Create(name, 44100, 1, 44100, false);
    }

    [Fact]
    public void J53_ExplosionPushesBodiesInsideItsRadiusAway()
    {
        // Bodies 3 units from the explosion's origin must be pushed and bodies 8 units away must
        // not. The wall has a collider but no Rigidbody and must be skipped.
        Rigidbody near = At("near", new Vector3(0, 0, 3), typeof(Collider), typeof(Rigidbody)).GetComponent<Rigidbody>();
        Rigidbody far = At("far", new Vector3(0, 0, 8), typeof(Collider), typeof(Rigidbody)).GetComponent<Rigidbody>();
        At("wall", Vector3.zero, typeof(Collider));
        Make<ExplosionForce>().gameObject.SetActive(true);
        Engine.Step();
        // A positive z velocity means the body was pushed away from the origin, where the
        // ExplosionForce object stands.
        Assert.True(near.velocity.z > 0);
        Assert.Equal(Vector3.zero, far.velocity);
    }

    [Fact]
    public void J54_PropsHitGetABodyAndGoAfter5s()
    {
        PropsFallControl c = Make<PropsFallControl>();
        c.gameObject.SetActive(true);
        GameObject prop = At("prop", Vector3.zero, typeof(Collider));
        prop.tag = "Props";
        GameObject car = At("car", Vector3.zero, typeof(Collider));
        c.SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
        // Only the collider tagged Props gets a Rigidbody. The untagged car is left as it is and
        // is never removed.
        c.SendMessage("OnTriggerEnter", prop.GetComponent<Collider>());
        Assert.NotNull(prop.GetComponent<Rigidbody>());
        Assert.Null(car.GetComponent<Rigidbody>());
        Engine.Run(4.9f);
        // A Unity object converts to false once it is destroyed, which is what these bare asserts
        // rely on.
        Assert.True(prop);
        Engine.Run(0.2f);
        Assert.False(prop);
        Assert.True(car);
    }

    [Fact]
    public void J55_TimedAndCalledRemoval()
    {
        DestroyObject d = Make<DestroyObject>();
        d.gameObject.SetActive(true);
        DestroyMoneyItem m = new GameObject("money").AddComponent<DestroyMoneyItem>();
        // DestroyObject must survive 2.9 s and be gone by 3.1 s. The money item goes within one
        // step of DestroyItem.
        Engine.Run(2.9f);
        Assert.True(d.gameObject);
        m.DestroyItem();
        Engine.Step();
        Assert.False(m);
        Engine.Run(0.2f);
        Assert.False(d);
    }

    [Fact]
    public void J56_OtherObjectSwitchedOn03sAfterStart()
    {
        ActiveOtherParticle a = Make<ActiveOtherParticle>();
        a.Obj = new GameObject("fx");
        a.Obj.SetActive(false);
        a.gameObject.SetActive(true);
        Engine.Run(0.28f);
        Assert.False(a.Obj.activeSelf);
        // Together with the 0.28 s check this brackets a 0.3 s delay after start.
        Engine.Run(0.04f);
        Assert.True(a.Obj.activeSelf);
    }

    [Fact]
    public void J57_AnimationPlaysAtStart()
    {
        AnimationPlay p = Make<AnimationPlay>();
        // The Animation is added before activation so that it is in place when the component
        // starts.
        Animation anim = p.gameObject.AddComponent<Animation>();
        p.gameObject.SetActive(true);
        Engine.Step();
        Assert.True(anim.isPlaying);
    }

    [Fact]
    public void J58_UnparentedWhereItStandsWhenEnabled()
    {
        GameObject parent = At("parent", new Vector3(1, 2, 3));
        StartVideoController v = Make<StartVideoController>();
        // Passing false keeps the local offset, so the world position becomes (2, 3, 4). Enabling
        // the component must detach it and keep that world position.
        v.transform.SetParent(parent.transform, false);
        v.transform.localPosition = Vector3.one;
        v.gameObject.SetActive(true);
        Assert.Null(v.transform.parent);
        // Vector3 == compares approximately, which absorbs float error from unparenting.
        Assert.True(v.transform.position == new Vector3(2, 3, 4));
    }

    [Fact]
    public void J60_ShutterOpensWhileAVehicleStaysAndClosesAfter()
    {
        ShutterController s = Make<ShutterController>();
        s.transform.position = new Vector3(10, 0, 0);
        s.shutter = new GameObject("shutter").transform;
        s.startPosition = new GameObject("start").transform;
        s.EndPosition = At("end", new Vector3(0, 5, 0)).transform;
        s.speed = 5;
        s.gameObject.SetActive(true);
        Collider car = At("car", Vector3.zero, typeof(Collider)).GetComponent<Collider>();
        Collider man = At("man", Vector3.zero, typeof(Collider)).GetComponent<Collider>();
        car.tag = "vehicle_collider";
        // Fifty steps with an untagged collider must leave the shutter where it started, at the
        // origin with the start object.
        for (int i = 0; i < 50; i++)
        {
            Engine.Step();
            s.SendMessage("OnTriggerStay", man);
        }
        Assert.Equal(Vector3.zero, s.shutter.position);
        for (int i = 0; i < 50; i++)
        {
            Engine.Step();
            s.SendMessage("OnTriggerStay", car);
        }
        // A vehicle_collider staying in the trigger raises the shutter to the end point at y 5.
        // Leaving lets it fall back within a second.
        Assert.True(s.shutter.position.y > 4.9f);
        s.SendMessage("OnTriggerExit", car);
        Engine.Run(1f);
        Assert.True(s.shutter.position.y < 0.1f);
    }

    [Fact]
    public void J62_SelectionCameraSpinsAndScrollSnapsAndSpriteFillsScreen()
    {
        new GameObject("events", typeof(EventSystem));
        Camera cam = At("cam", new Vector3(0, 0, -5), typeof(Camera)).GetComponent<Camera>();
        cam.tag = "MainCamera";
        cam.fieldOfView = 50;
        SelectionCamMovemoment m = cam.gameObject.AddComponent<SelectionCamMovemoment>();
        m.vehicleRoot = new GameObject("root").transform;
        SpriteRenderer sr = Make<SpriteRenderer>();
        // At the default of 100 pixels per unit the sprite is 2 by 1 units. The expected scales
        // are 10 on y and 1280 / 720 * 10 / 2 + 0.02 ≈ 8.909 on x.
        sr.sprite = Sprite.Create(new Texture2D(200, 100), new Rect(0, 0, 200, 100), new Vector2(0.5f, 0.5f));
        sr.gameObject.AddComponent<SpriteResize>();
        ScrollController sc = Make<ScrollController>();
        sc.scrollContant = new GameObject("content").AddComponent<RectTransform>();
        // Snap positions are 0, 100 and 200, and x must stay at 7 throughout. A position of 150
        // snaps to 100 after one step, while 250 stays put until the mouse button is released.
        sc.itemScroll_Posy = new float[] { 0, 100, 200 };
        sc.scrollContant.anchoredPosition = new Vector2(7, -10);
        sr.gameObject.SetActive(true);
        sc.gameObject.SetActive(true);
        Engine.Run(1f);
        Assert.True(cam.transform.position.x < -0.1f);
        Assert.True(cam.fieldOfView > 55);
        Assert.Equal(1280f / 720 * 10 / 2 + 0.02f, sr.transform.localScale.x, 4);
        Assert.Equal(10, sr.transform.localScale.y, 4);
        sc.scrollContant.anchoredPosition = new Vector2(7, 150);
        Engine.Step();
        Assert.Equal(new Vector2(7, 100), sc.scrollContant.anchoredPosition);
        sc.scrollContant.anchoredPosition = new Vector2(7, 250);
        Engine.Step();
        Assert.Equal(250, sc.scrollContant.anchoredPosition.y);
        Engine.SetMouseButton(0, true);
        Engine.Run(0.04f);
        Assert.Equal(250, sc.scrollContant.anchoredPosition.y);
        Engine.SetMouseButton(0, false);
        Engine.Step();
        Assert.Equal(200, sc.scrollContant.anchoredPosition.y);
        float fov = cam.fieldOfView, x = cam.transform.position.x;
        // A touch drag of -9 in x must lower the field of view and move the camera towards +x.
        // With the pointer over UI, the next step must leave the field of view alone.
        Engine.SetTouches(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(-9, 0) });
        Engine.Run(0.2f);
        Assert.True(cam.fieldOfView < fov);
        Assert.True(cam.transform.position.x > x);
        Engine.pointerOverUI = true;
        fov = cam.fieldOfView;
        Engine.Step();
        Assert.Equal(fov, cam.fieldOfView);
    }

    [Fact]
    public void J69_SoundsForEachPartOfTheGame()
    {
        // GameUI must exist because the test reads GameUI.Instance.temp afterwards.
        new GameObject("ui").AddComponent<GameUI>();
        SoundManger s = Make<SoundManger>();
        s.S_mainMenu = Clip("menu");
        s.S_Gameplay = Clip("play");
        s.RaceModeSoundBg = Clip("race");
        s.S_ClubeDance = Clip("club");
        s.S_GameOver = Clip("over");
        s.S_InCar = new[] { Clip("car0"), Clip("car1") };
        s.S_btnclick = Clip("click");
        s.S_breathSound = Clip("breath");
        s.s_HandsUpSound = Clip("hands");
        s.tempSoundPlay = Add<AudioSource>(s.gameObject);
        s.sourcePlaying = Add<AudioSource>(s.gameObject);
        s.BreathingSource = Add<AudioSource>(s.gameObject);
        s.handsUpsoundSource = Add<AudioSource>(s.gameObject);
        GlobalConstant.isGameOver = true;
        s.gameObject.SetActive(true);
        // A second SoundManger is switched on too, yet only the first may remain, as Instance.
        Make<SoundManger>().gameObject.SetActive(true);
        Engine.Step();
        Assert.Same(s, SoundManger.Instance);
        Assert.Single(Object.FindObjectsOfType<SoundManger>());
        // Activation clears the isGameOver flag that was set before it.
        Assert.False(GlobalConstant.isGameOver);
        AudioSource music = s.sourcePlaying;
        (System.Action, AudioClip, float)[] plays =
        {
            (s.MainMenuSound, s.S_mainMenu, 1), (s.GamePlay, s.S_Gameplay, 0.6f), (s.RaceModeSoundplay, s.RaceModeSoundBg, 0.6f),
            (s.ClubePlay, s.S_ClubeDance, 1), (s.GameOverSoundPlay, s.S_GameOver, 1), (s.InCarSound, s.S_InCar[1], 1),
            (s.InCarSound, s.S_InCar[0], 1), (s.MusicChange, s.S_InCar[1], 1), (s.MusicChange, s.S_Gameplay, 0.6f), (s.InCarSound, s.S_InCar[0], 1)
        };
        // Volume is reset to 1 before each call, so a 0.6 shows the call itself lowered it. In
        // this order, InCarSound gives clip 1 and then clip 0, and MusicChange gives clip 1 and
        // then the gameplay music.
        foreach (var (play, clip, volume) in plays)
        {
            music.volume = 1;
            play();
            Assert.Same(clip, music.clip);
            Assert.Equal(volume, music.volume);
            Assert.True(music.isPlaying);
        }
        // None of the calls above may change GameUI.temp.
        Assert.Equal(0, GameUI.Instance.temp);
        s.BtnClickSound();
        Assert.True(s.tempSoundPlay.isPlaying);
        s.BreathingSoundPlay();
        s.HandsUpSoundPlay();
        Assert.True(s.BreathingSource.isPlaying);
        Assert.True(s.handsUpsoundSource.isPlaying);
        Assert.Same(s.s_HandsUpSound, s.handsUpsoundSource.clip);
        s.HandsUpSoundStop();
        Assert.False(s.handsUpsoundSource.isPlaying);
        // Raising game over while playing must stop the breathing sound within one step.
        GlobalConstant.isGameOver = true;
        Engine.Step();
        Assert.False(s.BreathingSource.isPlaying);
    }
}
