/*
 * Drives the gameplay components through sent Unity messages, simulated touches and Host time
 * steps. The areas covered are obstacle hits that cost game time or end the game, a parking zone
 * timer, a touch steering wheel, a wheel model that follows its WheelCollider, blinking and
 * pulsing effects, and the ImageSlot gauge. Results are read from GameData statics, which
 * SceneTest resets before each test, and from component fields and transforms.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : SceneTest {
  /// <summary>
  /// Places one finger (id 3) on a circle of the given pixel radius around (480,320), at the given
  /// angle counterclockwise from +x, then runs one frame. For example, 90 degrees at radius 48
  /// gives (480,368).
  /// </summary>
  private static void Touch(TouchPhase phase, float degrees, float radius = 48) {
    double r = degrees * System.Math.PI / 180;
    Host.touches = new[] { new Touch { fingerId = 3, phase = phase, position = new Vector2(480 + radius * (float)System.Math.Cos(r), 320 + radius * (float)System.Math.Sin(r)) } };
    Host.Frame();
  }

  [Fact]
  public void ObstaclesPenaliseOnceOrEndTheGame() {
    DongtaiBody moving = Add<DongtaiBody>("Box");
    moving.hitSound = moving.gameObject.AddComponent<AudioSource>();
    JingtaiBody wall = Add<JingtaiBody>("Wall");
    wall.hitSound = wall.gameObject.AddComponent<AudioSource>();
    root.SetActive(true);
    GameData.soundValue = 0.4f;

    // A Cone hit leaves the 30 seconds untouched. Two Car hits cost 3 in total, so only the first
    // one is penalised. The hit sound plays at GameData.soundValue.
    moving.SendMessage("OnCollisionEnter", new Collision(Make("Cone")));
    Assert.Equal(30, GameData.gameTime);
    moving.SendMessage("OnCollisionEnter", new Collision(Make("Car")));
    moving.SendMessage("OnCollisionEnter", new Collision(Make("Car")));
    Assert.Equal(27, GameData.gameTime);
    Assert.True(moving.hitSound.isPlaying);
    Assert.Equal(0.4f, moving.hitSound.volume);

    // With sound off, the wall's sound stays silent. A Carrier hit still ends the game and
    // vibrates exactly once.
    GameData.isOnSound = false;
    int vibrations = Handheld.vibrations;
    wall.SendMessage("OnCollisionEnter", new Collision(Make("Carrier")));
    Assert.True(GameData.isGameOver);
    Assert.False(wall.hitSound.isPlaying);
    Assert.Equal(vibrations + 1, Handheld.vibrations);
  }

  [Fact]
  public void ParkingZoneCountsTheCarsStay() {
    StopCube zone = Add<StopCube>("ParkingZone");
    GameObject car = Make("Car");
    car.AddComponent<Rigidbody>();
    Collider body = Make("Body", car).AddComponent<BoxCollider>();
    Collider other = Make("Body", Make("Truck")).AddComponent<BoxCollider>();
    other.gameObject.AddComponent<Rigidbody>();
    root.SetActive(true);

    // Fifty stays of the car's Body count to 1 second, which is 0.02 per stay. The truck's stay
    // and exit leave the timer alone. hitObject is the car that owns the Rigidbody, not the Body
    // child. The car's exit resets the timer to 0.
    zone.SendMessage("OnTriggerEnter", body);
    for (int step = 0; step < 50; step++) zone.SendMessage("OnTriggerStay", body);
    zone.SendMessage("OnTriggerStay", other);
    zone.SendMessage("OnTriggerExit", other);
    Assert.Equal(1, zone.time, 4);
    Assert.Same(car, zone.hitObject);
    zone.SendMessage("OnTriggerExit", body);
    Assert.Equal(0, zone.time);
  }

  /// <summary>
  /// The UI camera at z -10 looks at a wheel with a 2 by 2 collider. One frame runs so that Start
  /// has run before touches arrive.
  /// </summary>
  private PanCtrl Wheel() {
    Camera camera = Add<Camera>("UICamera");
    camera.transform.position = new Vector3(0, 0, -10);
    PanCtrl wheel = Add<PanCtrl>("Wheel");
    wheel.UIcamera = camera;
    wheel.gameObject.AddComponent<tk2dSprite>();
    wheel.gameObject.AddComponent<BoxCollider>().size = new Vector3(2, 2, 1);
    root.SetActive(true);
    Host.Frame();
    return wheel;
  }

  [Fact]
  public void SteeringWheelTurnsWithItsFingerAndSpringsBack() {
    PanCtrl wheel = Wheel();
    // A touch 160 pixels from the centre misses the wheel, which stays dimmed at alpha 0.6. A
    // touch at 48 pixels grabs it at full alpha.
    Touch(TouchPhase.Began, 0, 160);
    Assert.Equal(0.6f, wheel.GetComponent<tk2dSprite>().color.a);

    Touch(TouchPhase.Began, 0);
    Assert.Equal(1, wheel.GetComponent<tk2dSprite>().color.a);
    // Three 30-degree moves turn the wheel 90 degrees, and up rotated 90 degrees counterclockwise
    // about z is (-1,0,0).
    for (int degrees = 30; degrees <= 90; degrees += 30) Touch(TouchPhase.Moved, degrees);
    Assert.Equal(90, wheel.angle, 2);
    Assert.Equal(new Vector3(-1, 0, 0), wheel.transform.up);

    // Releasing dims the wheel again. After 1 second with no touches it has sprung back from 90 to
    // 39 degrees.
    Touch(TouchPhase.Ended, 90);
    Assert.Equal(0.6f, wheel.GetComponent<tk2dSprite>().color.a);
    Host.touches = new Touch[0];
    Host.Run(1);
    Assert.Equal(39, wheel.angle, 1);
  }

  [Fact]
  public void SteeringWheelCountsEachWayRoundAndStopsAtOneTurn() {
    PanCtrl wheel = Wheel();
    Touch(TouchPhase.Began, 0);
    for (int degrees = 10; degrees <= 370; degrees += 10) {
      Touch(TouchPhase.Moved, degrees);
      // The angle follows the finger past 180 and keeps accumulating up to 360, where it stops. At
      // 370 the wheel stays at 360.
      Assert.Equal(System.Math.Min(degrees, 360), wheel.angle, 1);
    }
    for (int degrees = 360; degrees >= -370; degrees -= 10) {
      Touch(TouchPhase.Moved, degrees);
      // Degrees pushed past the stop are not stored, so on the way back the angle trails the
      // finger by 10: the finger at 360 gives 350. It stops again at -360.
      Assert.Equal(System.Math.Max(degrees - 10, -360), wheel.angle, 1);
    }
  }

  [Fact]
  public void WheelModelSitsOnTheGroundOrHangsAndTurns() {
    WheelCollider collider = Add<WheelCollider>("WheelCollider");
    collider.transform.position = new Vector3(0, 1, 0);
    wheelbang model = Add<wheelbang>("WheelModel");
    model.CorrespondingCollider = collider;
    BoxCollider ground = Add<BoxCollider>("Ground");
    ground.transform.position = new Vector3(0, 0.2f, 0);
    ground.size = new Vector3(10, 0.4f, 10);
    root.SetActive(true);
    // While the ground is in reach, the model is expected at y 0.9, turned 12 degrees about x and
    // keeping its 90 about z. Once the ground drops away, it hangs at y 0.7.
    collider.rpm = 100;

    Host.Run(0.04f);
    Assert.Equal(new Vector3(0, 0.9f, 0), model.transform.position);
    Assert.Equal(Quaternion.Euler(12, 0, 90) * Vector3.up, model.transform.rotation * Vector3.up);
    ground.transform.position = new Vector3(0, -1, 0);
    Host.Frame();
    Assert.Equal(new Vector3(0, 0.7f, 0), model.transform.position);
  }

  [Fact]
  public void BlinkersFlashTheRendererAndPulseTheScale() {
    FlashControl blinker = Add<FlashControl>("Blinker");
    Renderer light = blinker.gameObject.AddComponent<tk2dSprite>();
    FlashControlScale pulse = Add<FlashControlScale>("Pulse");
    pulse.transform.localScale = new Vector3(2, 2, 2);
    root.SetActive(true);

    // The light is on at 0.1 seconds, off on the next frame, still off 0.08 seconds later, and on
    // again on the following frame.
    Host.Run(0.1f);
    Assert.True(light.enabled);
    Host.Frame();
    Assert.False(light.enabled);
    Host.Run(0.08f);
    Assert.False(light.enabled);
    Host.Frame();
    Assert.True(light.enabled);

    // The pulse dips from scale 2 to 1.6 and back, at the times asserted.
    Host.Run(0.42f);
    Assert.Equal(new Vector3(1.6f, 1.6f, 1.6f), pulse.transform.localScale);
    Host.Run(0.5f);
    Assert.Equal(new Vector3(2, 2, 2), pulse.transform.localScale);
    Host.Run(0.95f);
    Assert.Equal(new Vector3(1.6f, 1.6f, 1.6f), pulse.transform.localScale);
  }

  private Image UI(string name) {
    return Make(name, null, typeof(Image)).GetComponent<Image>();
  }

  /// <summary>
  /// Wires every part of the gauge. A maxDelataSpeed of 0.5 lets the current fill move 0.5 per
  /// second, as the next test shows.
  /// </summary>
  private ImageSlot Gauge() {
    ImageSlot gauge = Add<ImageSlot>("Gauge");
    gauge.text = Make("Text", null, typeof(Text)).GetComponent<Text>();
    gauge.currentImage = UI("Fill");
    gauge.currentTargetImage = UI("TargetFill");
    gauge.targetMaxImage = UI("TargetMax");
    gauge.currentPoleImage = UI("Pole");
    gauge.colorChangeImage = UI("Colour");
    gauge.targetPoleEndLocalPosition = new Vector3(100, 0, 0);
    gauge.warningColor = new Color(1, 0, 0, 1);
    gauge.rotationPointer = Make("Pointer").transform;
    gauge.targetRotationPointerEndRotation = new Vector3(0, 0, 90);
    gauge.upFillTweening = new[] { Add<UITween>("Up") };
    gauge.downFillTweening = new[] { Add<UITween>("Down") };
    gauge.maxDelataSpeed = 0.5f;
    root.SetActive(true);
    return gauge;
  }

  [Fact]
  public void GaugeSweepsTowardItsTargetWithTweens() {
    ImageSlot gauge = Gauge();
    // Init(100, 50) sets the target-maximum fill to 50/100 = 0.5 and shows "0/50t".
    gauge.Init(100, 50);
    Assert.Equal("0/50t", gauge.text.text);
    Assert.Equal(0.5f, gauge.targetMaxImage.fillAmount);

    // The target fill jumps to 75/100 = 0.75 at once, while the current fill climbs at 0.5 per
    // second. After 1 second it is at 0.5, so the pole sits at 0.5 × 100 = 50 and the pointer at
    // 0.5 × 90 = 45 degrees. The up tweens run while the fill rises and stop at 0.75 with scale 0.
    gauge.FreshInfo(75);
    Assert.Equal(0.75f, gauge.currentTargetImage.fillAmount);
    Host.Run(1);
    Assert.Equal(0.5f, gauge.currentImage.fillAmount, 3);
    Assert.Equal("75/50t", gauge.text.text);
    Assert.Equal(50, gauge.currentPoleImage.rectTransform.localPosition.x, 1);
    Assert.Equal(0.5f, gauge.colorChangeImage.color.r, 3);
    Assert.Equal(45, gauge.rotationPointer.localRotation.eulerAngles.z, 1);
    Assert.True(gauge.upFillTweening[0].isTweening);
    Assert.False(gauge.downFillTweening[0].isTweening);
    Host.Run(0.6f);
    Assert.Equal(0.75f, gauge.currentImage.fillAmount);
    Assert.False(gauge.upFillTweening[0].isTweening);
    Assert.Equal(Vector3.zero, gauge.upFillTweening[0].transform.localScale);

    // At the faster speed, a drop to 10 plays the down tweens. Passing true jumps straight to the
    // value, and 150 of 100 caps the fill at 1.
    gauge.maxDelataSpeed = 100;
    gauge.FreshInfo(10);
    Host.Frame();
    Assert.True(gauge.downFillTweening[0].isTweening);
    gauge.FreshInfo(150, true);
    Assert.Equal(1, gauge.currentImage.fillAmount);
  }

  [Fact]
  public void GaugeTextModesAndWarningRange() {
    ImageSlot gauge = Gauge();
    gauge.warningImage = UI("Warning");
    gauge.warningTween = Add<UITween>("WarningTween");
    gauge.warningFillValue = new Vector2(0.6f, 0.8f);
    gauge.warningTimeLeft = 0.2f;
    gauge.Init(80, 40);

    // The text modes have an order of precedence. Percent overrides current, which overrides
    // total: "40t", then "20t" with both flags set, then 40/80 = "50t".
    gauge.onlyShowTotal = true;
    gauge.FreshInfo(20, true);
    Assert.Equal("40t", gauge.text.text);
    gauge.onlyShowCurrent = true;
    gauge.FreshInfo(20, true);
    Assert.Equal("20t", gauge.text.text);
    gauge.onlyShowPercent = true;
    gauge.FreshInfo(40, true);
    Assert.Equal("50t", gauge.text.text);

    // At 40/80 = 0.5 the fill is below the 0.6 to 0.8 warning range, and the warning image is
    // scaled 0. At 56/80 = 0.7 it shows at scale 1 within 0.1 seconds, but the warning tween only
    // starts after warningTimeLeft (0.2) has passed.
    Host.Frame();
    Assert.Equal(Vector3.zero, gauge.warningImage.rectTransform.localScale);
    gauge.FreshInfo(56, true);
    Host.Run(0.1f);
    Assert.Equal(Vector3.one, gauge.warningImage.rectTransform.localScale);
    Assert.False(gauge.warningTween.isTweening);
    Host.Run(0.12f);
    Assert.True(gauge.warningTween.isTweening);
  }
}
