/*
 * Places character sprites using NGUI anchors and routes character display requests according to
 * the static view_mode, which every instance shares. InitSetting must run first, because it is
 * what finds the GameManager on the object named "Manager". CharaOn passes its arguments to
 * CharaSelect, and that method uses the mode to choose between CharaOff and CharaSpot.
 */
using UnityEngine;

public class CharacterManager : MonoBehaviour {

    [System.Serializable]
    //キャラクターのステータス
    public struct Parameter
    {
        public GameObject chara_body;
        public GameObject chara_face;
        public GameObject chara_mini;

        //名前
        public UILabel chara_name;
    }

    private GameManager game;

    //外部から参照する形で実装
    public static string view_mode = "normal";

    [SerializeField] Parameter dummy;

    public void InitSetting()
    {
        // If no object named "Manager" exists, Find returns null and the GetComponent call throws.
        game = GameObject.Find("Manager").GetComponent<GameManager>();
    }

    //キャラオン
    public void CharaOn(string character, string position)
    {
        CharaSelect(character, position);
    }

    //キャラの立ち絵が非表示
    void CharaOff()
    {

    }

    //選択キャラを表示
    public void CharaSelect(string chara_name, string pos)
    {
        // The pos argument is not passed to either branch.
        if (view_mode == "normal")
        {
            CharaOff();

        }
        else if (view_mode == "spot")
        {
            CharaSpot(chara_name);
        }
    }

    //キャラの位置をセットするもの
    public void CharaPosition(string pos, GameObject chara_body)
    {
        // The chara_body object needs a UI2DSprite component, or the anchor writes below throw.
        UI2DSprite sprite = chara_body.GetComponent<UI2DSprite>();
        // Each relative value anchors a side to the parent: 0 is the left edge, 0.5 the middle and
        // 1 the right edge. The absolute values are pixel offsets from that anchor. "Left" spans 0
        // to 208 px from the left edge, and "Right" spans -250 to 0 px from the right edge. Any
        // other pos leaves the sprite unchanged.
        switch (pos)
        {
            case "Left":
                sprite.transform.localScale = new Vector3(1f, 1f, 1f);
                sprite.leftAnchor.relative = 0f;
                sprite.rightAnchor.relative = 0f;
                sprite.leftAnchor.absolute = 0;
                sprite.rightAnchor.absolute = 208;
                break;

            case "Right":
                sprite.transform.localScale = new Vector3(1f, 1f, 1f);
                sprite.leftAnchor.relative = 1f;
                sprite.rightAnchor.relative = 1f;
                sprite.leftAnchor.absolute = -250;
                sprite.rightAnchor.absolute = 0;
                break;

            // The sprite is 250 px wide and centred on the middle of the screen.
            case "Center":
                sprite.transform.localScale = new Vector3(1f, 1f, 1f);
                sprite.leftAnchor.relative = 0.5f;
                sprite.rightAnchor.relative = 0.5f;
                sprite.leftAnchor.absolute = -125;
                sprite.rightAnchor.absolute = 125;
                break;
        }
    }

    public void CharaSpot(string _chara_name)
    {
    }

    //表情を切り替える
    public void CharaFaceChange(string facename)
    {
        //表情を切り替える場合		
        UISprite face_sprite = dummy.chara_face.GetComponent<UISprite>();

        switch (facename)
        {

        }
    }

}
