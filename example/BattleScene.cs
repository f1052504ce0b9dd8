// The Battle scene as a scene file would hold it: the player, one prop of each kind, enemies and
// scene props near and far from the bomb, the win point, the intro camera and the skill sticks.
using UnityEngine;
using static Host;

/// <summary>
/// Lays the battle out along the z axis. The player stays at the origin, the props sit from -20 to
/// 30, the danger scene props at 15 and 27, the enemies at 33 and 45, and the win point at 60.
/// </summary>
public static class BattleScene
{
    /// <summary>
    /// The enemy and trigger layers become one-bit masks below, so EnemyLayer 9 gives mask 1
    /// &lt;&lt; 9 = 512 and TriggerLayer 10 gives 1024; the player keeps a plain layer number.
    /// </summary>
    public const int PlayerLayer = 8, EnemyLayer = 9, TriggerLayer = 10;

    public static void Build(ChannelType channel)
    {
        Data data = AddData(channel);
        data.playerLayer = PlayerLayer;
        data.enemyLayerMask = 1 << EnemyLayer;
        data.triggerLayerMask = 1 << TriggerLayer;
        data.objectPool = data.gameObject.AddComponent<ObjectPool>();

        Player player = Add<Player>("Player");
        player.gameObject.layer = PlayerLayer;
        player.gameObject.AddComponent<Collider>();
        player.gameObject.AddComponent<Animator>();
        player.hp = 50f;
        player.shieldEffect = Go("ShieldEffect", player.transform, false);
        player.magnetEffect = Go("MagnetEffect", player.transform, false);
        player.convertCoinEffect = Go("ConvertCoinEffect", player.transform, false);

        // The bomb effect goes through Engine.MakePrefab and is handed only to the bomb prop; the
        // other four props get null as their effect object.
        GameObject bombEffect = Engine.MakePrefab(Go("BombEffect").transform).gameObject;
        AddProp(Prop.PropEnum.Shield, -20, null);
        AddProp(Prop.PropEnum.Magnet, -10, null);
        AddProp(Prop.PropEnum.ChangeCoin, 10, null);
        AddProp(Prop.PropEnum.Hp, 20, null);
        // Only the bomb gets an effect radius, of 5. With the bomb at z 30, EnemyNear (33) and
        // DangerPropNear (27) are 3 units away and the far ones are 15 away, on either side of
        // that distance.
        AddProp(Prop.PropEnum.Bomb, 30, bombEffect).effectRadius = 5f;
        Thing<Enemy>("EnemyNear", 33, EnemyLayer, false);
        Thing<Enemy>("EnemyFar", 45, EnemyLayer, false);
        // Scene props are trigger colliders tagged "DangerProp" on the trigger layer, while
        // enemies get non-trigger colliders on the enemy layer.
        Thing<SceneProp>("DangerPropNear", 27, TriggerLayer, true).gameObject.tag = "DangerProp";
        Thing<SceneProp>("DangerPropFar", 15, TriggerLayer, true).gameObject.tag = "DangerProp";

        WinPoint win = Add<WinPoint>("WinPoint");
        win.transform.position = new Vector3(0, 0, 60);
        // The win point is a trigger of radius 2 around z 60, the far end of the layout.
        Collider winTrigger = win.gameObject.AddComponent<Collider>();
        winTrigger.isTrigger = true;
        winTrigger.radius = 2f;

        PlayerCamera camera = Add<PlayerCamera>("PlayerCamera");
        // The camera's Animator gets a length of 2, and the camera follows the player's transform.
        camera.gameObject.AddComponent<Animator>().length = 2f;
        camera.FollowTargetTF = player.transform;

        Transform canvas = Go("Canvas").transform;
        StickLeftMove left = Add<StickLeftMove>("StickLeft", canvas);
        // Each skill panel starts at its stick's InitPos x (-500 left, +500 right), and EndPos is
        // 200 units nearer the centre; the show and hide buttons call the stick's own methods.
        left.SkillRTF = (RectTransform)Go("SkillPanel", left.transform, true, -500, 0).transform;
        left.InitPos = new Vector3(-500, 0, 0);
        left.EndPos = new Vector3(-300, 0, 0);
        Btn("ShowBtn", left.transform, left.ShowThisTF);
        Btn("HideBtn", left.transform, left.hideThisTF);
        StickRightMove right = Add<StickRightMove>("StickRight", canvas);
        right.SkillRTF = (RectTransform)Go("SkillPanel", right.transform, true, 500, 0).transform;
        right.InitPos = new Vector3(500, 0, 0);
        right.EndPos = new Vector3(300, 0, 0);
        Btn("ShowBtn", right.transform, right.ShowThisTF);
        Btn("HideBtn", right.transform, right.hideThisTF);
    }

    /// <summary>
    /// Names come from the kind, so Bomb gives an object "BombProp" and a clip "bomb". Props go on
    /// layer 0 as triggers.
    /// </summary>
    private static Prop AddProp(Prop.PropEnum kind, float z, GameObject effect)
    {
        Prop prop = Thing<Prop>(kind + "Prop", z, 0, true);
        prop.propEnum = kind;
        prop.effectObj = effect;
        prop.effectAC = Clip(kind.ToString().ToLower());
        return prop;
    }

    /// <summary>
    /// Shared by props, enemies and scene props: one root object at (0, 0, z) on the given layer,
    /// with a Collider whose isTrigger comes from the argument.
    /// </summary>
    private static T Thing<T>(string name, float z, int layer, bool isTrigger) where T : Component, new()
    {
        T thing = Add<T>(name);
        thing.transform.position = new Vector3(0, 0, z);
        thing.gameObject.layer = layer;
        thing.gameObject.AddComponent<Collider>().isTrigger = isTrigger;
        return thing;
    }
}
