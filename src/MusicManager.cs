/*
 * Plays game audio from clips under Resources/snd/ through two sources. The audio source carries
 * the looping background track and most one-shot effects; otherSoundAudio carries button clicks
 * and other cues. The cook, hall, schoolroom and bedroom players and the four updatesounds players
 * do nothing while otherSoundAudio is playing. The ByAudio and ByOtherAudio variants skip that
 * check. Three ObjKind switches turn an item kind into a clip for putting it back, placing it and
 * picking it up. The static instance is set in Awake, and Mirror checks it for null before use.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    /// <summary>
    /// Every method builds its path from this prefix, an optional subfolder and the name; for
    /// example, PlayCookSound("egg") loads "snd/cook/egg".
    /// </summary>
    const string soundPath = "snd/";
    /// <summary>
    /// PlayBGM and the one-shot effects share this source. Stopping it through StopBGM or the clear
    /// flag therefore cuts both the background track and any effect playing on it.
    /// </summary>
    public AudioSource audio;
    /// <summary>
    /// The gated players check this source's isPlaying flag, so a click or cue here holds them off
    /// until it ends.
    /// </summary>
    public AudioSource otherSoundAudio;

    private static MusicManager _instance;
    public static MusicManager instance { get { return _instance; } }

    void Awake()
    {
        // The last MusicManager to wake replaces the reference, which stays null until one has
        // woken.
        _instance = this;
    }

    public void PlayOtherSound(string path)
    {
        // This gates on the same source it plays on, so a new cue is dropped rather than layered
        // while another is still sounding.
        if (otherSoundAudio.isPlaying)
        {
            return;
        }
        // The name is used as given under snd/ with no subfolder added.
        AudioClip ac = Resources.Load<AudioClip>(soundPath + path);
        otherSoundAudio.PlayOneShot(ac);
    }

    public void StopOtherSound()
    {
        // The null checks let this run from another object's OnDisable, as Mirror does, even when
        // the source is unassigned or already destroyed.
        if(otherSoundAudio != null && otherSoundAudio.isPlaying)
        {
            otherSoundAudio.Stop();
        }
    }

    public void PlayBGM(string name)
    {
        AudioClip ac = Resources.Load<AudioClip>(soundPath + name);
        // Setting the clip and calling Play restarts the track from the beginning on every call,
        // even when the name is unchanged.
        audio.clip = ac;
        audio.loop = true;
        audio.Play();
    }

    public void StopBGM()
    {
        if (audio != null)
        {
            audio.Stop();
        }
    }

    public void PlaySound(string name, bool clear = false)
    {
        AudioClip ac = Resources.Load<AudioClip>(soundPath + name);
        // A name that fails to load returns here, before clear can stop the background track.
        if (ac == null)
        {
            return;
        }
        // With clear set, the whole source stops first, including the looping track, which stays
        // silent until PlayBGM runs again.
        if (clear && audio.isPlaying)
        {
            audio.Stop();
        }
        audio.PlayOneShot(ac);
    }

    public void PlayBtnSound()
    {
        AudioClip ac = Resources.Load<AudioClip>(soundPath + "common/buttonSound");
        // The click goes out without a gate, so it overlaps any cue already playing, and while it
        // sounds it holds off every gated player.
        otherSoundAudio.PlayOneShot(ac);
    }

    public void PlayCookSound(string name)
    {
        // The check is on otherSoundAudio but the clip plays on audio, so effects can layer with
        // each other but not with a cue; the hall, schoolroom and bedroom players below work the
        // same way.
        if (otherSoundAudio.isPlaying)
        {
            return;
        }
        AudioClip ac = Resources.Load<AudioClip>(soundPath + "cook/" + name);
        audio.PlayOneShot(ac);
    }

    public void PlayHallSound(string name)
    {
        if (otherSoundAudio.isPlaying)
        {
            return;
        }
        AudioClip ac = Resources.Load<AudioClip>(soundPath + "hall/" + name);
        // The clip comes from snd/hall/ and is dropped while a cue plays.
        audio.PlayOneShot(ac);
    }

    public void PlaySchoolRoomSound(string name)
    {
        if (otherSoundAudio.isPlaying)
        {
            return;
        }
        AudioClip ac = Resources.Load<AudioClip>(soundPath + "schoolroom/" + name);
        // The clip comes from snd/schoolroom/ and is dropped while a cue plays.
        audio.PlayOneShot(ac);
    }

    public void PlayBedRoomSound(string name)
    {
        if (otherSoundAudio.isPlaying)
        {
            return;
        }
        AudioClip ac = Resources.Load<AudioClip>(soundPath + "bedroom/" + name);
        // The clip comes from snd/bedroom/ and is dropped while a cue plays; Mirror's welcome line
        // goes through here.
        audio.PlayOneShot(ac);
    }

    public void PlayCookSoundByOtherAudio(string name)
    {
        // The ByOtherAudio variants play on otherSoundAudio without a gate, so their clips block
        // the gated players while they last.
        AudioClip ac = Resources.Load<AudioClip>(soundPath + "cook/" + name);
        otherSoundAudio.PlayOneShot(ac);
    }

    public void PlayHallSoundByOtherAudio(string name)
    {
        AudioClip ac = Resources.Load<AudioClip>(soundPath + "hall/" + name);
        otherSoundAudio.PlayOneShot(ac);
    }

    public void PlaySchoolRoomSoundByOtherAudio(string name)
    {
        AudioClip ac = Resources.Load<AudioClip>(soundPath + "schoolroom/" + name);
        otherSoundAudio.PlayOneShot(ac);
    }

    public void PlayBedRoomSoundByOtherAudio(string name)
    {
        AudioClip ac = Resources.Load<AudioClip>(soundPath + "bedroom/" + name);
        otherSoundAudio.PlayOneShot(ac);
    }

    public void PlayCookSoundByAudio(string name)
    {
        // The ByAudio variants play on audio without a gate, so the put-back and place cues in the
        // switches below still sound while otherSoundAudio is busy.
        AudioClip ac = Resources.Load<AudioClip>(soundPath + "cook/" + name);
        audio.PlayOneShot(ac);
    }

    public void PlayHallSoundByAudio(string name)
    {
        AudioClip ac = Resources.Load<AudioClip>(soundPath + "hall/" + name);
        audio.PlayOneShot(ac);
    }

    public void PlaySchoolRoomSoundByAudio(string name)
    {
        AudioClip ac = Resources.Load<AudioClip>(soundPath + "schoolroom/" + name);
        audio.PlayOneShot(ac);
    }

    public void PlayBedRoomSoundByAudio(string name)
    {
        AudioClip ac = Resources.Load<AudioClip>(soundPath + "bedroom/" + name);
        audio.PlayOneShot(ac);
    }

    public void PlayStartSound(string name, bool clear = false)
    {
        // The clip comes from the start/ subfolder, and clear stops the source before it plays;
        // MainUI uses this to cut the start music when the game begins.
        AudioClip ac = Resources.Load<AudioClip>(soundPath + "start/" + name);
        if (clear && audio.isPlaying)
        {
            audio.Stop();
        }
        audio.PlayOneShot(ac);
    }

    public void PlaySoundBackByObjKind(ObjKind kind)
    {
        // Chooses the put-back cue for a kind. 碗类 and 碟子 have their own cook clips, and 红书 to 蓝书
        // share the bookrack return clip. The bedroom kinds from 猴子 to 裤子 share wrong, and the
        // other listed kinds share touchClothingsErr.
        switch (kind)
        {
            case ObjKind.碗类:
                PlayCookSoundByAudio("bowlback");
                break;
            case ObjKind.碟子:
                PlayCookSoundByAudio("plateback");
                break;
            case ObjKind.红色玩具:
                PlaySchoolRoomSoundByAudio("touchClothingsErr");
                break;
            case ObjKind.蓝色玩具:
                PlaySchoolRoomSoundByAudio("touchClothingsErr");
                break;
            case ObjKind.黄色玩具:
                PlaySchoolRoomSoundByAudio("touchClothingsErr");
                break;
            case ObjKind.绿色玩具:
                PlaySchoolRoomSoundByAudio("touchClothingsErr");
                break;
            case ObjKind.CD:
                PlaySchoolRoomSoundByAudio("touchClothingsErr");
                break;
            case ObjKind.泡泡鞋:
                PlaySchoolRoomSoundByAudio("touchClothingsErr");
                break;
            case ObjKind.红色高跟鞋:
                PlaySchoolRoomSoundByAudio("touchClothingsErr");
                break;
            case ObjKind.星星鞋:
                PlaySchoolRoomSoundByAudio("touchClothingsErr");
                break;
            case ObjKind.小蓝鞋:
                PlaySchoolRoomSoundByAudio("touchClothingsErr");
                break;
            case ObjKind.小红鞋:
                PlaySchoolRoomSoundByAudio("touchClothingsErr");
                break;
            case ObjKind.拖鞋:
                PlaySchoolRoomSoundByAudio("touchClothingsErr");
                break;
            case ObjKind.红书:
                PlaySchoolRoomSoundByAudio("bookrack_book_back");
                break;
            case ObjKind.绿书:
                PlaySchoolRoomSoundByAudio("bookrack_book_back");
                break;
            case ObjKind.黄书:
                PlaySchoolRoomSoundByAudio("bookrack_book_back");
                break;
            case ObjKind.蓝书:
                PlaySchoolRoomSoundByAudio("bookrack_book_back");
                break;
            case ObjKind.本子:
                PlaySchoolRoomSoundByAudio("touchClothingsErr");
                break;
            case ObjKind.蜡笔:
                PlaySchoolRoomSoundByAudio("touchClothingsErr");
                break;
            case ObjKind.铅笔:
                PlaySchoolRoomSoundByAudio("touchClothingsErr");
                break;
            case ObjKind.尺子:
                PlaySchoolRoomSoundByAudio("touchClothingsErr");
                break;
            case ObjKind.椭圆相框:
                PlaySchoolRoomSoundByAudio("touchClothingsErr");
                break;
            case ObjKind.方形相框:
                PlaySchoolRoomSoundByAudio("touchClothingsErr");
                break;
            case ObjKind.长形相框:
                PlaySchoolRoomSoundByAudio("touchClothingsErr");
                break;
            case ObjKind.竖形相框:
                PlaySchoolRoomSoundByAudio("touchClothingsErr");
                break;
            case ObjKind.菱形相框:
                PlaySchoolRoomSoundByAudio("touchClothingsErr");
                break;
            case ObjKind.猴子:
                PlayBedRoomSoundByAudio("wrong");
                break;
            case ObjKind.枕头:
                PlayBedRoomSoundByAudio("wrong");
                break;
            case ObjKind.袜子:
                PlayBedRoomSoundByAudio("wrong");
                break;
            case ObjKind.内裤:
                PlayBedRoomSoundByAudio("wrong");
                break;
            case ObjKind.衣服:
                PlayBedRoomSoundByAudio("wrong");
                break;
            case ObjKind.裤子:
                PlayBedRoomSoundByAudio("wrong");
                break;
            // Any kind without a case, such as 瓶类, gets curback from the cook folder.
            default:
                PlayCookSoundByAudio("curback");
                break;
        }
    }

    public void PlaySoundPlaceByObjKind(ObjKind kind)
    {
        // Chooses the place cue for a kind. Kitchen kinds have their own cook clips, except the
        // two 锅盖 kinds, which share lidplace. Toys, shoes and CD use hall clips; books, desk items
        // and frames use schoolroom clips; bedroom kinds use monkey, pillow or truth.
        switch (kind)
        {
            case ObjKind.瓶类:
                PlayCookSoundByAudio("bottleplace");
                break;
            case ObjKind.碗类:
                PlayCookSoundByAudio("bowlplace");
                break;
            case ObjKind.碟子:
                PlayCookSoundByAudio("plateplace");
                break;
            case ObjKind.锅铲类:
                PlayCookSoundByAudio("trunerplace");
                break;
            case ObjKind.勺子:
                PlayCookSoundByAudio("spoonplace");
                break;
            case ObjKind.鸡蛋:
                PlayCookSoundByAudio("eggplace");
                break;
            case ObjKind.锅盖1:
                PlayCookSoundByAudio("lidplace");
                break;
            case ObjKind.锅盖2:
                PlayCookSoundByAudio("lidplace");
                break;
            case ObjKind.辣椒酱:
                PlayCookSoundByAudio("canplace");
                break;
            case ObjKind.杯子:
                PlayCookSoundByAudio("cupplace");
                break;
            case ObjKind.红色玩具:
                PlayHallSoundByAudio("placeToy");
                break;
            case ObjKind.蓝色玩具:
                PlayHallSoundByAudio("placeToy");
                break;
            case ObjKind.黄色玩具:
                PlayHallSoundByAudio("placeToy");
                break;
            case ObjKind.绿色玩具:
                PlayHallSoundByAudio("placeToy");
                break;
            case ObjKind.CD:
                PlayHallSoundByAudio("cdRight");
                break;
            case ObjKind.泡泡鞋:
                PlayHallSoundByAudio("placeShoes");
                break;
            case ObjKind.红色高跟鞋:
                PlayHallSoundByAudio("placeShoes");
                break;
            case ObjKind.星星鞋:
                PlayHallSoundByAudio("placeShoes");
                break;
            case ObjKind.小蓝鞋:
                PlayHallSoundByAudio("placeShoes");
                break;
            case ObjKind.小红鞋:
                PlayHallSoundByAudio("placeShoes");
                break;
            case ObjKind.拖鞋:
                PlayHallSoundByAudio("placeShoes");
                break;
            case ObjKind.红书:
                PlaySchoolRoomSoundByAudio("bookrack_put_book");
                break;
            case ObjKind.绿书:
                PlaySchoolRoomSoundByAudio("bookrack_put_book");
                break;
            case ObjKind.黄书:
                PlaySchoolRoomSoundByAudio("bookrack_put_book");
                break;
            case ObjKind.蓝书:
                PlaySchoolRoomSoundByAudio("bookrack_put_book");
                break;
            case ObjKind.本子:
                PlaySchoolRoomSoundByAudio("booktable_book");
                break;
            // 蜡笔, 铅笔 and 尺子 share one desk clip, while 本子 above has its own.
            case ObjKind.蜡笔:
                PlaySchoolRoomSoundByAudio("booktable_not_book");
                break;
            case ObjKind.铅笔:
                PlaySchoolRoomSoundByAudio("booktable_not_book");
                break;
            case ObjKind.尺子:
                PlaySchoolRoomSoundByAudio("booktable_not_book");
                break;
            case ObjKind.椭圆相框:
                PlaySchoolRoomSoundByAudio("bookfroom_put_in");
                break;
            case ObjKind.方形相框:
                PlaySchoolRoomSoundByAudio("bookfroom_put_in");
                break;
            case ObjKind.长形相框:
                PlaySchoolRoomSoundByAudio("bookfroom_put_in");
                break;
            case ObjKind.竖形相框:
                PlaySchoolRoomSoundByAudio("bookfroom_put_in");
                break;
            case ObjKind.菱形相框:
                PlaySchoolRoomSoundByAudio("bookfroom_put_in");
                break;
            case ObjKind.猴子:
                PlayBedRoomSoundByAudio("monkey");
                break;
            case ObjKind.枕头:
                PlayBedRoomSoundByAudio("pillow");
                break;
            case ObjKind.袜子:
                PlayBedRoomSoundByAudio("truth");
                break;
            case ObjKind.内裤:
                PlayBedRoomSoundByAudio("truth");
                break;
            case ObjKind.衣服:
                PlayBedRoomSoundByAudio("truth");
                break;
            case ObjKind.裤子:
                PlayBedRoomSoundByAudio("truth");
                break;
            // Any kind without a case, such as 打蛋器, 鱼 or 肉, gets otherplace from the cook folder.
            default:
                PlayCookSoundByAudio("otherplace");
                break;
        }
    }

    public void PlaySoundByObjKind(ObjKind kind)
    {
        // Chooses the pick-up cue for a kind. Kitchen kinds go through the gated PlayCookSound and
        // are dropped while a cue plays. CD, the shoes, 猴子 and 枕头 use ungated ByAudio calls.
        // Books, desk items, frames and clothes go to the gated updatesounds players.
        switch (kind)
        {
            case ObjKind.瓶类:
                PlayCookSound("bottle");
                break;
            case ObjKind.碗类:
                PlayCookSound("bowl");
                break;
            case ObjKind.碟子:
                PlayCookSound("plate");
                break;
            case ObjKind.锅铲类:
                PlayCookSound("truner");
                break;
            case ObjKind.打蛋器:
                PlayCookSound("whisk");
                break;
            case ObjKind.锅勺:
                PlayCookSound("potspoon");
                break;
            case ObjKind.勺子:
                PlayCookSound("spoon");
                break;
            case ObjKind.鸡蛋:
                PlayCookSound("egg");
                break;
            case ObjKind.鱼:
                PlayCookSound("fish");
                break;
            case ObjKind.花菜:
                PlayCookSound("broccoli");
                break;
            case ObjKind.锅盖1:
                PlayCookSound("lid");
                break;
            case ObjKind.锅盖2:
                PlayCookSound("lid");
                break;
            case ObjKind.牛奶:
                PlayCookSound("milk");
                break;
            case ObjKind.辣椒酱:
                PlayCookSound("chili");
                break;
            case ObjKind.萝卜:
                PlayCookSound("carrot");
                break;
            case ObjKind.肉:
                PlayCookSound("beef");
                break;
            case ObjKind.烤肠:
                PlayCookSound("sausage");
                break;
            case ObjKind.杯子:
                PlayCookSound("cup");
                break;
            case ObjKind.CD:
                PlayHallSoundByAudio("dishclochSound");
                break;
            case ObjKind.泡泡鞋:
                PlaySchoolRoomSoundByAudio("touchClothings");
                break;
            case ObjKind.红色高跟鞋:
                PlaySchoolRoomSoundByAudio("touchClothings");
                break;
            case ObjKind.星星鞋:
                PlaySchoolRoomSoundByAudio("touchClothings");
                break;
            case ObjKind.小蓝鞋:
                PlaySchoolRoomSoundByAudio("touchClothings");
                break;
            case ObjKind.小红鞋:
                PlaySchoolRoomSoundByAudio("touchClothings");
                break;
            case ObjKind.拖鞋:
                PlaySchoolRoomSoundByAudio("touchClothings");
                break;
            case ObjKind.红书:
                PlayColorSound("red");
                break;
            case ObjKind.绿书:
                PlayColorSound("green");
                break;
            case ObjKind.黄书:
                PlayColorSound("yello");
                break;
            case ObjKind.蓝书:
                PlayColorSound("blue");
                break;
            case ObjKind.本子:
                PlayStationerySound("notebook");
                break;
            case ObjKind.蜡笔:
                PlayStationerySound("crayon");
                break;
            case ObjKind.铅笔:
                PlayStationerySound("pencil");
                break;
            case ObjKind.尺子:
                PlayStationerySound("ruler");
                break;
            case ObjKind.椭圆相框:
                PlayShapeSound("ellipse");
                break;
            case ObjKind.方形相框:
                PlayShapeSound("square");
                break;
            case ObjKind.长形相框:
                PlayShapeSound("rectangle");
                break;
            // 长形相框 and 竖形相框 share the rectangle clip.
            case ObjKind.竖形相框:
                PlayShapeSound("rectangle");
                break;
            case ObjKind.菱形相框:
                PlayShapeSound("diamond");
                break;
            case ObjKind.猴子:
                PlaySchoolRoomSoundByAudio("touchClothings");
                break;
            case ObjKind.枕头:
                PlaySchoolRoomSoundByAudio("touchClothings");
                break;
            case ObjKind.袜子:
                PlayClothSound("socks");
                break;
            case ObjKind.内裤:
                PlayClothSound("breeches");
                break;
            case ObjKind.衣服:
                PlayClothSound("clothes");
                break;
            case ObjKind.裤子:
                PlayClothSound("trousers");
                break;
            // Any kind without a case, including the four toy kinds, gets the ungated
            // touchClothings clip.
            default:
                PlaySchoolRoomSoundByAudio("touchClothings");
                break;
        }
    }

    public void PlayColorSound(string name)
    {
        if (otherSoundAudio.isPlaying)
        {
            return;
        }
        // Like the other updatesounds players, this plays nothing while otherSoundAudio is busy;
        // for example, PlayColorSound("red") loads snd/updatesounds/color/red and plays it on
        // audio.
        AudioClip ac = Resources.Load<AudioClip>(soundPath + "updatesounds/color/" + name);
        audio.PlayOneShot(ac);
    }

    public void PlayStationerySound(string name)
    {
        if (otherSoundAudio.isPlaying)
        {
            return;
        }
        // Desk-item clips come from snd/updatesounds/stationery/ under the same gate.
        AudioClip ac = Resources.Load<AudioClip>(soundPath + "updatesounds/stationery/" + name);
        audio.PlayOneShot(ac);
    }

    public void PlayShapeSound(string name)
    {
        if (otherSoundAudio.isPlaying)
        {
            return;
        }
        // Frame clips come from snd/updatesounds/shape/ under the same gate; two frame kinds pass
        // the same name.
        AudioClip ac = Resources.Load<AudioClip>(soundPath + "updatesounds/shape/" + name);
        audio.PlayOneShot(ac);
    }

    public void PlayClothSound(string name)
    {
        if (otherSoundAudio.isPlaying)
        {
            return;
        }
        // Clothing clips come from snd/updatesounds/cloth/ under the same gate.
        AudioClip ac = Resources.Load<AudioClip>(soundPath + "updatesounds/cloth/" + name);
        audio.PlayOneShot(ac);
    }
}
