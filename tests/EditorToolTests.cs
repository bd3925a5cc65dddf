/*
 * Exercises the scene-editing tools by building plain GameObjects, setting their public fields and
 * calling the tool methods directly. The tools covered are fraction reduction, batch renaming,
 * transform adjustment in three spaces, random placement, snapping, pivot offset, layer setting,
 * ground placement, typed raycasts, and prefab lookup and replacement. Most objects are made with
 * new GameObject at the top level. Components that must go through Awake or Start are added under
 * SceneTest's inactive root and started with root.SetActive. Host.Frame advances one frame
 * whenever a result depends on Start, an update or a delayed call.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EditorToolTests : SceneTest {
  /// <summary>
  /// Passes when the difference vector is shorter than 0.001, so rotated directions and
  /// trigonometric values can be compared without exact float equality.
  /// </summary>
  private static void Near(Vector3 expected, Vector3 actual) {
    Assert.True((expected - actual).magnitude < 1e-3f);
  }

  /// <summary>
  /// Builds a cube collider with edge length size at a world position, outside the scene root.
  /// </summary>
  private static BoxCollider Box(string name, Vector3 position, float size = 1) {
    BoxCollider box = new GameObject(name).AddComponent<BoxCollider>();
    box.transform.position = position;
    box.size = Vector3.one * size;
    return box;
  }

  [Fact]
  public void FractionsAreReduced() {
    ModNumbers mod = new GameObject("Mod").AddComponent<ModNumbers>();
    // Each row is numerator, denominator, expected numerator and expected denominator. For
    // example, 4/8 reduces to 1/2 by their common factor 4, and 12/18 reduces to 2/3 by 6. The 0/0
    // row expects 0/0 back rather than a failure.
    foreach (int[] c in new[] { new[] { 4, 8, 1, 2 }, new[] { 12, 18, 2, 3 }, new[] { 0, 0, 0, 0 } }) {
      mod.numerator = c[0];
      mod.denominator = c[1];
      mod.CaculeteFraction();
      Assert.Equal(new[] { c[2], c[3] }, new[] { mod.resultNumerator, mod.resultDenominator });
    }
  }

  [Fact]
  public void RenamerReplacesMarksTakesMeshNamesAndTrimsCopies() {
    MultipleRename rename = new GameObject("Old Rock").AddComponent<MultipleRename>();
    rename.targetName = "Stone";
    rename.oldName = "Rock";
    // Only the matched "Rock" part of "Old Rock" is replaced, which gives "Old Stone".
    rename.RenameGameObject();
    Assert.Equal("Old Stone", rename.name);
    rename.addTailMark = true;
    rename.targetName = "_LOD";
    // With addTailMark set, targetName is appended instead of substituted. Calling it twice still
    // leaves a single "_LOD", so the mark is not added again to a name that already ends with it.
    rename.RenameGameObject();
    rename.RenameGameObject();
    Assert.Equal("Old Stone_LOD", rename.name);
    rename.addTailMark = false;
    // An oldName of "*" replaces the whole name with targetName.
    rename.oldName = "*";
    rename.RenameGameObject();
    Assert.Equal("_LOD", rename.name);

    rename.gameObject.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = "Boulder" };
    rename.RenameWithMeshName();
    Assert.Equal("Boulder", rename.name);
    // The second mesh-name rename runs through a DOVirtual.DelayedCall with zero delay, so it
    // happens during Host.Frame. After that rename the test expects "Boulder Instance".
    DG.Tweening.DOVirtual.DelayedCall(0, rename.RenameWithMeshName);
    Host.Frame();
    Assert.Equal("Boulder Instance", rename.name);

    // A numbered copy suffix such as " (3)" is trimmed. A non-numeric " (a)" is left as it is.
    rename.name = "Rock (3)";
    rename.RenameWithTrimDuplicationTrail();
    Assert.Equal("Rock", rename.name);
    rename.name = "Rock (a)";
    rename.RenameWithTrimDuplicationTrail();
    Assert.Equal("Rock (a)", rename.name);
  }

  /// <summary>A child at local (1,0,0), turned 90 degrees, of a parent at (10,0,0) also turned 90.</summary>
  private static Transform Adjusted(TransformAdjustSpace space, TransformProperties property, TransformAdjustCalculation calculation, Vector3 value) {
    Transform parent = new GameObject("Parent").transform;
    parent.position = new Vector3(10, 0, 0);
    parent.rotation = Quaternion.Euler(0, 0, 90);
    TransformAdjust adjust = new GameObject("Child").AddComponent<TransformAdjust>();
    adjust.transform.SetParent(parent, false);
    adjust.transform.localPosition = new Vector3(1, 0, 0);
    adjust.transform.localRotation = Quaternion.Euler(0, 0, 90);
    adjust.transform.localScale = new Vector3(1, 2, 1);
    adjust.targetSpace = space;
    adjust.targetProperties = property;
    adjust.targetCaculation = calculation;
    adjust.adjustValue = value;
    adjust.Adjust();
    return adjust.transform;
  }

  [Fact]
  public void TransformAdjustActsInEachSpace() {
    // Starting point for every case: the parent turns local (1,0,0) into world (0,1,0), so the
    // child sits at world (10,1,0) with a total rotation of 180 degrees about z.
    var S = TransformAdjustSpace.Self; var L = TransformAdjustSpace.Local; var W = TransformAdjustSpace.World;
    var P = TransformProperties.Position; var R = TransformProperties.Rotaition;
    var add = TransformAdjustCalculation.Addition; var mul = TransformAdjustCalculation.multiply;
    Vector3 x = new Vector3(1, 0, 0), ten = new Vector3(10, 0, 0);
    // Local adds to localPosition, giving (2,0,0). The parent's 90-degree turn maps that to world
    // (0,2,0), and adding the parent's (10,0,0) gives (10,2,0).
    Near(new Vector3(10, 2, 0), Adjusted(L, P, add, x).position);
    // Self moves along the child's own x axis, which points to world (-1,0,0) after the total
    // 180-degree turn, so (10,1,0) becomes (9,1,0).
    Near(new Vector3(9, 1, 0), Adjusted(S, P, add, x).position);
    Near(new Vector3(11, 1, 0), Adjusted(W, P, add, x).position);
    // World multiply scales the world position per component: (10,1,0) times (2,3,1) gives
    // (20,3,0).
    Near(new Vector3(20, 3, 0), Adjusted(W, P, mul, new Vector3(2, 3, 1)).position);
    // Adding 10 degrees of x to the local Euler angles leaves up at (0,-1,0). Self and World
    // instead tilt up by 10 degrees, giving cos 10 = 0.9848 and sin 10 = 0.1736, with opposite
    // signs on z.
    Near(new Vector3(0, -1, 0), Adjusted(L, R, add, ten).up);
    Near(new Vector3(0, -0.9848f, 0.1736f), Adjusted(S, R, add, ten).up);
    Near(new Vector3(0, -0.9848f, -0.1736f), Adjusted(W, R, add, ten).up);
    // Multiplying the local Euler angles (0,0,90) by (1,1,0.5) gives (0,0,45). Adding the parent's
    // 90 makes 135 degrees about z, so up is (-sin 135, cos 135) = (-0.7071, -0.7071).
    Near(new Vector3(-0.7071f, -0.7071f, 0), Adjusted(L, R, mul, new Vector3(1, 1, 0.5f)).up);
    // SetValue puts the world rotation at exactly 30 degrees about z, so up is (-sin 30, cos 30) =
    // (-0.5, 0.866).
    Near(new Vector3(-0.5f, 0.866f, 0), Adjusted(W, R, TransformAdjustCalculation.SetValue, new Vector3(0, 0, 30)).up);
    // Scale addition acts on localScale: (1,2,1) plus (1,0,0) gives (2,2,1).
    Near(new Vector3(2, 2, 1), Adjusted(W, TransformProperties.Scale, add, x).localScale);
  }

  [Fact]
  public void RandomAdjustSnapAndPivotTools() {
    // Added under the root, so the random offset is applied once the root activates and a frame
    // runs. The world x and y must then lie within the 1 to 2 range.
    TransformAdjustRandom random = Add<TransformAdjustRandom>("Random");
    random.targetSpace = TransformAdjustSpace.World;
    random.randomStartValue = new Vector3(1, 1, 1);
    random.randomEndValue = new Vector3(2, 2, 2);
    root.SetActive(true);
    Host.Frame();
    Vector3 moved = random.transform.position;
    Assert.True(moved.x >= 1 && moved.x <= 2 && moved.y >= 1 && moved.y <= 2);

    SnapTransformValue snap = new GameObject("Snap").AddComponent<SnapTransformValue>();
    snap.transform.localPosition = new Vector3(7.3f, -7.3f, 1.3f);
    // A unit of 2 rounds 7.3 to 8 and -7.3 to -8. A unit of 0 leaves z at 1.3.
    snap.localPositionSnapUnit = new Vector3(2, 2, 0);
    snap.SnapValue();
    Near(new Vector3(8, -8, 1.3f), snap.transform.localPosition);

    PivotBottomOffset pivot = new GameObject("Pivot").AddComponent<PivotBottomOffset>();
    // The mesh's lowest vertex is at y -0.5. Grounding moves the object from y 3 to y 0.5, which
    // puts that vertex at y 0. The tool is also expected to leave a TransformAdjust on the object.
    pivot.gameObject.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { new Vector3(0, -0.5f, 0), new Vector3(0, 0.5f, 0) } };
    pivot.transform.position = new Vector3(0, 3, 0);
    pivot.CaculateOffset();
    Assert.Equal(-0.5f, pivot.lowest);
    pivot.SetGroudPosition();
    Near(new Vector3(0, 0.5f, 0), pivot.transform.position);
    Assert.NotNull(pivot.GetComponent<TransformAdjust>());
  }

  [Fact]
  public void LayerSetterRunsInAwakeOrStart() {
    // Early keeps the default initInAwake, so its child already has layer 8 when the root
    // activates. Late waits until Start, which only runs on the next frame.
    SetGameObjectLayer early = Add<SetGameObjectLayer>("Early"), late = Add<SetGameObjectLayer>("Late");
    GameObject child = Make("Child", early.gameObject);
    late.initInAwake = false;
    root.SetActive(true);
    Assert.Equal(8, child.layer);
    Assert.Equal(0, late.gameObject.layer);
    Host.Frame();
    Assert.Equal(8, late.gameObject.layer);
  }

  [Fact]
  public void GroundPlacerLandsOnTheHighestGround() {
    // Ground's top is at y 0 and Ground2's top is at y 0.3. Both lie under x 0, while the trigger
    // Zone must be ignored. The crate is expected at y 0.35 and to remain active.
    Box("Ground", new Vector3(0, -0.5f, 0));
    Box("Ground2", new Vector3(0.3f, -0.2f, 0));
    Box("Zone", new Vector3(0, 0.3f, 0)).isTrigger = true;
    SetGroundPosition placer = Box("Crate", new Vector3(0, 1, 0), 0.5f).gameObject.AddComponent<SetGroundPosition>();
    // A mask of -1 has every bit set, so every layer counts as ground.
    placer.groundLayer = -1;
    placer.groundDetectOffset = 2;
    placer.SetTOGround();
    Near(new Vector3(0, 0.35f, 0), placer.transform.position);
    Assert.True(placer.gameObject.activeSelf);

    placer.transform.position = new Vector3(100, 1, 0);
    placer.SetTOGround();
    // With nothing under x 100, the crate is still moved and is expected at y -0.95.
    Near(new Vector3(100, -0.95f, 0), placer.transform.position);
  }

  [Fact]
  public void TypedRayCastsPassOverTheUnwantedKind() {
    BoxCollider trigger = Box("Trigger", new Vector3(0, 0, 2)), solid = Box("Solid", new Vector3(0, 0, 5));
    trigger.isTrigger = true;
    solid.gameObject.layer = 8;
    var ray = new Ray(Vector3.zero, new Vector3(0, 0, 1));
    RaycastHit hit;

    // The trigger's front face is at z 1.5 and the solid's front face is at z 4.5. OnlyCollider
    // skips the nearer trigger, OnlyTrigger returns it, and the overload without a type returns
    // the nearest hit, which is the trigger.
    Assert.True(PhysicsCast.Raycast(ray, out hit, PhysicsCast.ColliderType.OnlyCollider));
    Assert.Same(solid, hit.collider);
    Assert.True(PhysicsCast.Raycast(ray, out hit, PhysicsCast.ColliderType.OnlyTrigger));
    Assert.Same(trigger, hit.collider);
    Assert.True(PhysicsCast.Raycast(ray.origin, ray.direction, out hit, 10));
    Assert.Same(trigger, hit.collider);
    // A distance of 3 stops before the solid's face at 4.5. A distance of 5 reaches it.
    Assert.False(PhysicsCast.Raycast(ray, 3, PhysicsCast.ColliderType.OnlyCollider));
    Assert.True(PhysicsCast.Raycast(ray, 5, PhysicsCast.ColliderType.OnlyCollider));
    // The mask 1 << 8 admits only the solid's layer, so the trigger is passed over even without a
    // type. Adding OnlyTrigger to that mask leaves nothing that can be hit.
    Assert.True(PhysicsCast.Raycast(ray.origin, ray.direction, out hit, 10, 1 << 8));
    Assert.Same(solid, hit.collider);
    Assert.False(PhysicsCast.Raycast(ray, 10, 1 << 8, PhysicsCast.ColliderType.OnlyTrigger));
  }

  [Fact]
  public void PrefabListSortsFindsAndReplaceTakesTheObjectsPlace() {
    SceneObjectPrefabList list = new GameObject("List").AddComponent<SceneObjectPrefabList>();
    GameObject rock = Host.Prefab("Rock"), tree = Host.Prefab("Tree");
    rock.transform.localScale = new Vector3(3, 3, 3);
    // Sorting removes the null, orders by name, and prints a conflict for the two prefabs named
    // Rock, which sit at indices 0 and 1 after the sort.
    list.prefabs = new List<GameObject> { tree, null, rock, Host.Prefab("Rock") };
    string errors = Output(list.SortPrefabList);
    Assert.Equal(new[] { "Rock", "Rock", "Tree" }, list.prefabs.ConvertAll(p => p.name));
    Assert.Contains("Conflict with element index 0 and 1", errors);
    // Index 1 is the second Rock. GetPrefab returns null for a name that is not in the list.
    list.prefabs.RemoveAt(1);
    Assert.Same(tree, list.GetPrefab("Tree"));
    Assert.Null(list.GetPrefab("Bush"));

    Transform parent = new GameObject("Parent").transform;
    foreach (string name in new[] { "A", "Rock", "C" }) new GameObject(name).transform.SetParent(parent, false);
    Transform placed = parent.GetChild(1);
    placed.localPosition = new Vector3(1, 2, 3);
    placed.localRotation = Quaternion.Euler(0, 0, 30);
    placed.localScale = new Vector3(2, 2, 2);
    SceneObjectPrefabReplace replace = placed.gameObject.AddComponent<SceneObjectPrefabReplace>();
    replace.prefabList = list;
    // The object named Rock is replaced by a copy of the listed Rock prefab at the same sibling
    // index, and the original is destroyed. The copy keeps the placed local position, rotation and
    // scale of 2, not the prefab's scale of 3.
    replace.Replace();
    Transform copy = parent.GetChild(1);
    Assert.True(placed == null);
    Assert.Equal("Rock", copy.name);
    Near(new Vector3(1, 2, 3), copy.localPosition);
    Near(new Vector3(0, 0, 30), copy.localRotation.eulerAngles);
    Near(new Vector3(2, 2, 2), copy.localScale);

    replace = copy.gameObject.AddComponent<SceneObjectPrefabReplace>();
    // A set targetPrefab is used instead of a name lookup. usePrefabName names the copy "Tree",
    // and ignoreLocalScale leaves its scale at 1 instead of the placed 2.
    replace.targetPrefab = tree;
    replace.usePrefabName = replace.ignoreLocalScale = true;
    replace.Replace();
    Assert.Equal("Tree", parent.GetChild(1).name);
    Near(Vector3.one, parent.GetChild(1).localScale);
  }
}
