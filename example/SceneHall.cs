// The host's part: the hall floor's GameLevel prefabs (Dv, Shoes; Sofa and Window are blank panels in
// Scene.cs), built in code as the inspector would wire them (see Scene.cs).
using System.Linq;
using UnityEngine;

public static partial class Scene
{
    private static void BuildHall()
    {
        BuildDv();
        BuildShoes();
    }

    /// <summary>A CD frame of six slots with one yellow frame over it, and four CDs on the floor.</summary>
    private static void BuildDv()
    {
        var panel = Panel("Dv");
        var dv = panel.AddComponent<Dv>();
        var frame = Go("Frame", panel.transform, 2, 1).transform;
        dv.cdsInFrame = Fill(6, i => Img("slot" + i, frame, i - 2.5f, 0, null, false).gameObject).ToList();
        dv.staticSprite = Sprites("cdStatic", 2).ToArray();
        var tip = Tip("frameTip", panel.transform, 2, 1);
        var root = Go("DragRoot", panel.transform).transform;
        var cds = Go("CDs", panel.transform, -6, -3).transform;
        dv.cdsOutFrame = Fill(4, i =>
        {
            var cd = Item("cd", cds, i * 1.5f, 0);
            cd.kind = ObjKind.CD;
            cd.yellowTips = tip;
            cd.allowDistance = new Vector2(3.5f, 1f);
            cd.isNeededYellowTips = true;
            cd.root = root;
            return cd.gameObject;
        }).ToList();
        dv.shadowSprites = Sprites("cdShadow", 4);
        dv.horSprites = Sprites("cdHor", 4);
        dv.verSprites = Sprites("cdVer", 4);
        Back(panel, dv.OnClickToGoBack);
    }

    /// <summary>A shoe rack of four places (left and right shoe, each with its yellow frame), three shoes on the ground.</summary>
    private static void BuildShoes()
    {
        var panel = Panel("Shoes");
        var shoes = panel.AddComponent<Shoes>();
        var rack = Go("Rack", panel.transform, -3, 2).transform;
        shoes.shoesLeft = Fill(4, i => Img("left" + i, rack, i * 2 - 0.4f, 0, null, false)).ToList();
        shoes.shoesRight = Fill(4, i => Img("right" + i, rack, i * 2 + 0.4f, 0, null, false)).ToList();
        shoes.yellowTips = Fill(4, i => Tip("tip" + i, rack, i * 2, 0)).ToList();
        shoes.allowDistance = Fill(4, i => V(0.9f, 1f)).ToList();
        shoes.shoesLeftSprites = Sprites("shoeLeft", 3);
        shoes.shoesRightSprites = Sprites("shoeRight", 3);
        shoes.root = Go("DragRoot", panel.transform).transform;
        var ground = Go("Ground", panel.transform, -4, -3).transform;
        shoes.shoesOnGround = Fill(3, i => Item("shoe", ground, i * 3, 0).gameObject).ToList();
        shoes.shoesOnGroundSprites = Sprites("shoeOnGround", 3);
        shoes.shoesOnMove = Sprites("shoeOnMove", 3);
        Back(panel, shoes.OnClickToGoBack);
    }
}
