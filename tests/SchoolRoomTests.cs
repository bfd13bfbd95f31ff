/*
 * Plays each SchoolRoom panel from the home map to its finished key, dropping every loose item
 * through DropOnTip or hand-driven drags and checking where it lands and which sound follows.
 * BookRack sorts books by colour onto four shelves, and BookTable fills a drawer that slides open
 * and shut. BookFloor bins five pieces of rubbish. BookPhoto checks that a photo released over
 * another photo's shadow leaves that shadow unchanged before the photo is hung on its own.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The school room's rooms, each played to its end through the start's scene.</summary>
public class SchoolRoomTests : TestWorld
{
    [Fact]
    public void BookRackShelvesEveryLooseBookByColour()
    {
        OpenRoom("SchoolRoom", "bookrack", "BookRack");
        Player.Frame();
        string[] colours = { "red", "green", "yellow", "blue" };
        // Each shelf starts with zero or one book. The loose books of each colour then number
        // between 2 and four minus that shelf's starting count.
        var shelved = colours.Select(c => ActiveChildren("Canvas/BookRack(Clone)/" + c + "Shelf")).ToArray();
        Assert.All(shelved, n => Assert.InRange(n, 0, 1));
        var books = Children("Canvas/BookRack(Clone)/Books").Select(h => h.GetComponentInChildren<DragObjToMakeKind>()).ToList();
        for (int k = 0; k < 4; k++)
        {
            Assert.InRange(books.Count(b => b.kind == ObjKind.红书 + k), 2, 4 - shelved[k]);
        }
        foreach (var book in books)
        {
            // The four book kinds follow 红书 in the order red, green, yellow, blue, so this offset
            // indexes both colours and shelved.
            int k = book.kind - ObjKind.红书;
            DropOnTip(book);
            Assert.Equal(++shelved[k], ActiveChildren("Canvas/BookRack(Clone)/" + colours[k] + "Shelf"));
            Assert.Equal("schoolroom/bookrack_put_book", LastSound());
        }
        AssertFinished("bookrack");
    }

    [Fact]
    public void BookTablePutsTheThingsLeftInTheDrawerAndClosesIt()
    {
        OpenRoom("SchoolRoom", "booktable", "BookTable");
        var drawer = Find("Canvas/BookTable(Clone)/DrawerTrack/Drawer");
        Assert.Contains("schoolroom/booktable_open_table", Sounds());
        Player.Wait(0.6f);
        // 0.6 seconds after the open sound the drawer is out at y -220. After the last item and
        // the close sound it is back at -40.
        Assert.Equal(-220f, drawer.transform.localPosition.y);
        var things = Children("Canvas/BookTable(Clone)/TableTop").Where(h => h.gameObject.activeSelf)
            .Select(h => h.GetComponentInChildren<DragObjToMakeKind>()).ToList();
        Assert.Equal(5, things.Count);
        foreach (var thing in things)
        {
            // An item's drawer place is the first inactive child whose name starts with the item's
            // kind name.
            var place = Children("Canvas/BookTable(Clone)/DrawerTrack/Drawer").First(p => !p.gameObject.activeSelf && p.name.StartsWith(thing.kind.ToString()));
            Assert.False(ShowWord.instance.word.activeSelf);
            DropOnTip(thing);
            Assert.True(place.gameObject.activeSelf);
            Assert.Equal(thing.GetComponent<SelectItem>().SpriteInRightPos, place.GetComponent<Image>().sprite);
        }
        Assert.Contains("schoolroom/booktable_close_table", Sounds());
        Player.Wait(0.6f);
        Assert.Equal(-40f, drawer.transform.localPosition.y);
        AssertFinished("booktable");
    }

    [Fact]
    public void BookFloorBinsEveryPieceOfRubbish()
    {
        OpenRoom("SchoolRoom", "bookfloor", "BookFloor");
        var rubbish = Children("Canvas/BookFloor(Clone)/Ground").Select(h => h.GetComponentInChildren<DragObjToMakeKind>()).ToList();
        Assert.Equal(5, rubbish.Select(r => r.GetComponent<Image>().sprite.name).Distinct().Count());
        for (int i = 0; i < rubbish.Count; i++)
        {
            Assert.False(ShowWord.instance.word.activeSelf);
            DropOnTip(rubbish[i]);
            Assert.Equal(i + 1, Sounds().Count(s => s == "schoolroom/bumf"));
            // Ground starts with five holders and each binned piece removes one, so 4 - i remain
            // after drop i.
            Assert.Equal(4 - i, Children("Canvas/BookFloor(Clone)/Ground").Count);
        }
        AssertFinished("bookfloor");
    }

    [Fact]
    public void BookPhotoHangsEachPhotoOnItsOwnShadow()
    {
        OpenRoom("SchoolRoom", "bookphoto", "BookPhoto");
        Player.Wait(1f);
        var wall = Find("Canvas/BookPhoto(Clone)/Wall");
        var photos = Children("Canvas/BookPhoto(Clone)/Photos").Select(h => h.GetComponentInChildren<DragObjToMakeKind>()).OrderBy(p => p.kind).ToList();
        string[] shapes = { "ellipse", "square", "rectangle", "upright", "diamond" };
        // The spoken names differ from the shadow names only for upright, which says rectangle.
        string[] said = { "ellipse", "square", "rectangle", "rectangle", "diamond" };
        for (int i = 0; i < 5; i++)
        {
            var photo = photos[i];
            Assert.Equal(shapes[i] + "Shadow", photo.yellowTips.GetComponent<Image>().sprite.name);
            Player.BeginDrag(photo.gameObject, photo.transform.position);
            Assert.Equal("updatesounds/shape/" + said[i], LastSound());
            var other = photos[(i + 1) % 5].yellowTips;
            // Photos 0 to 3 are first released over the next photo's shadow, and that shadow keeps
            // its Shadow sprite. The last photo goes straight to its own shadow.
            Player.DragTo(i < 4 ? other.transform.position : photo.yellowTips.transform.position);
            Player.EndDrag();
            if (i == 4) break;
            Assert.Equal(shapes[i + 1] + "Shadow", other.GetComponent<Image>().sprite.name);
            Player.Wait(0.4f);
            Player.Drag(photo.gameObject, photo.yellowTips.transform.position);
            // After a correct drop the shadow turns to OnWall. Within two seconds the wall has
            // scrolled 0.25 per hung photo, reaching 1.0 after the fourth.
            Assert.Equal(shapes[i] + "OnWall", photo.yellowTips.GetComponent<Image>().sprite.name);
            Player.Wait(2f);
            Assert.InRange(wall.GetComponent<ScrollRect>().horizontalNormalizedPosition, 0.25f * (i + 1) - 0.01f, 0.25f * (i + 1) + 0.01f);
        }
        AssertFinished("bookphoto");
    }
}
