// The host's part: the school room floor's GameLevel prefabs (BookRack, BookTable, BookFloor,
// BookPhoto), built in code as the inspector would wire them (see Scene.cs).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
    private static void BuildSchoolRoom()
    {
        BuildBookRack();
        BuildBookTable();
        BuildBookFloor();
        BuildBookPhoto();
    }

    /// <summary>Four shelves (red, green, yellow, blue) of five books each; loose books are made from the template.</summary>
    private static void BuildBookRack()
    {
        var panel = Panel("BookRack");
        var rack = panel.AddComponent<BookRack>();
        string[] colours = { "red", "green", "yellow", "blue" };
        var shelves = colours.Select((c, k) =>
        {
            var shelf = Go(c + "Shelf", panel.transform, -4.5f + 3 * k, 2).transform;
            return Fill(5, i => Img(c + "Book" + i, shelf, i * 0.4f - 0.8f, 0, c + "Book", false).gameObject).ToList();
        }).ToArray();
        rack.redBooks = shelves[0];
        rack.greenBooks = shelves[1];
        rack.yellowBooks = shelves[2];
        rack.blueBooks = shelves[3];
        rack.yellowTips = Fill(4, k => Tip(colours[k] + "Tip", panel.transform, -4.5f + 3 * k, 2));
        rack.allowDistance = Fill(4, k => V(1.2f, 1.2f));
        rack.bookOutRack = colours.Select(c => new Sprite(c + "BookOut")).ToList();
        rack.bookPrefab = Template("book");
        rack.bookPrefab.GetComponentInChildren<SelectItem>().IsNeedChangeImage = false;
        rack.bookParent = ItemRow(panel, "Books", -8, 1.1f);
        rack.root = Go("DragRoot", panel.transform).transform;
        Back(panel, rack.OnClickToGoBack);
    }

    /// <summary>
    /// Eight things on the table, two of each kind, and a drawer with two places for each kind. The
    /// drawer hangs from a track high above, so its local y -220 opens it onto the canvas and -40
    /// closes it out of sight.
    /// </summary>
    private static void BuildBookTable()
    {
        var panel = Panel("BookTable");
        var table = panel.AddComponent<BookTable>();
        var track = Go("DrawerTrack", panel.transform, 0, 218);
        table.drawer = Go("Drawer", track.transform, 0, -40);
        var kinds = new[] { ObjKind.蜡笔, ObjKind.铅笔, ObjKind.尺子, ObjKind.本子 };
        List<Image> Places(int k) => Fill(2, i => Img(kinds[k] + "_" + i, table.drawer.transform, 4 * k - 6.5f + i, 0, null, false)).ToList();
        table.pen = Places(0);
        table.pencil = Places(1);
        table.ruler = Places(2);
        table.paper = Places(3);
        table.yellowTips = Fill(4, k => Tip(kinds[k] + "Tip", panel.transform, 4 * k - 6, -2));
        table.allowDistance = Fill(4, k => V(1.5f, 1.2f));
        table.root = Go("DragRoot", panel.transform).transform;
        var top = Go("TableTop", panel.transform, -7, 2.5f).transform;
        table.itemOnTable = Fill(8, i =>
        {
            var thing = Item("thing" + i, top, i * 2, 0).gameObject;
            var info = thing.AddComponent<ItemInfo>();
            info.kind = kinds[i % 4];
            info.spriteInBlock = new Sprite(info.kind + "OnTable" + i);
            info.spriteInIceBox = new Sprite(info.kind + "Held" + i);
            info.spriteInRightPos = new Sprite(info.kind + "InDrawer" + i);
            return thing;
        }).ToList();
        Back(panel, table.OnClickToGoBack);
    }

    /// <summary>Five pieces of rubbish on the floor and the bin.</summary>
    private static void BuildBookFloor()
    {
        var panel = Panel("BookFloor");
        var floor = panel.AddComponent<BookFloor>();
        floor.yellowTips = Tip("binTip", panel.transform, 6, 1);
        floor.allowDistance = V(1.5f, 1.5f);
        floor.root = Go("DragRoot", panel.transform).transform;
        var ground = Go("Ground", panel.transform, -7, -3).transform;
        floor.rubbishs = Fill(5, i => Item("rubbish", ground, i * 2, i % 2).gameObject).ToList();
        floor.rubbishGroundSprites = Sprites("rubbishGround", 6);
        floor.rubbishMoveSprites = Sprites("rubbishMove", 6);
        Back(panel, floor.OnClickToGoBack);
    }

    /// <summary>A scrolling wall of five photo slots, and five photos lying out below.</summary>
    private static void BuildBookPhoto()
    {
        var panel = Panel("BookPhoto");
        var photo = panel.AddComponent<BookPhoto>();
        var wall = Go("Wall", panel.transform, 0, 2);
        photo.rect = wall.AddComponent<ScrollRect>();
        photo.photoInWall = Fill(5, i => Img("slot" + i, wall.transform, i * 3 - 6, 0, null)).ToList();
        photo.allowDistance = Fill(5, i => V(1f, 1f)).ToList();
        string[] shapes = { "ellipse", "square", "rectangle", "upright", "diamond" };
        photo.photoShadow = shapes.Select(s => new Sprite(s + "Shadow")).ToList();
        photo.photoSpritesUnselect = shapes.Select(s => new Sprite(s + "Photo")).ToList();
        photo.photoSpritesSelect = shapes.Select(s => new Sprite(s + "PhotoHeld")).ToList();
        photo.photoSpritesInWall = shapes.Select(s => new Sprite(s + "OnWall")).ToList();
        photo.root = Go("DragRoot", panel.transform).transform;
        var table = Go("Photos", panel.transform, -6, -3).transform;
        photo.photoOutWall = Fill(5, i => Item("photo", table, i * 3, 0).GetComponent<Image>()).ToList();
        Back(panel, photo.OnClickToGoBack);
    }
}
