/*
 * Lays out one row of card GameObjects under an NGUI widget. It creates card objects from integer
 * card numbers, either new or taken from a pool, and keeps them in arrCards. Each card is then
 * moved, mostly by tweening, to a slot worked out from the widget's width and height. Dealing runs
 * in this order: assign the arrNumberCards setter, call dealCard(), and FixedUpdate then calls
 * addCard once per interval until the last number is shown. Insert, remove and sort methods end by
 * recomputing slots through sapXep, sapXepPoker or orderWhenMoveCards, and those passes rewrite
 * depth so that list order is draw order. Several branches change with GameInfo.name_plugin_select
 * and with the isMauBinh, isPoker, _isBaCay and isUsePool flags, and convertNumberToNameCard turns
 * a number into the sprite name shown on a card.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Timers;
using System;
/// <summary>
/// Each card object is expected to carry TUCard, UISprite and UIButton components, and this object
/// a UIWidget; methods read them with GetComponent, so a card missing one of them stops the method
/// with an exception.
/// </summary>
public class TUPhom : MonoBehaviour
{

    /// <summary>
    /// Cards in display order: card i gets depth widget depth + i and the i-th slot from the left,
    /// or from the right with typeCan 1 when nothing overlaps. A card can stay a child of this
    /// object after leaving the list, as after insertNumberU or removeCardsPhom.
    /// </summary>
    public List<GameObject> arrCards;
    /// <summary>
    /// Card numbers moved to the front before any sort; every sorting path reads its Length, so it
    /// has to be assigned, and an empty array means no front group.
    /// </summary>
    public int[] _arrPhomKhiAn;
    public bool isMauBinh;
    public bool isDisTouch;
    public bool isPoker;
    /// <summary>
    /// Sort key switch: true orders by TUCard.indexCard, false by modNameCard, which is the card
    /// number modulo 4.
    /// </summary>
    private bool _typeXapXep;
    public bool _isBaCay;
    /// <summary>
    /// Alignment read by sapXep and sapXepPoker only when the cards fit without overlap: 0 centers,
    /// -1 packs from the left edge, 1 packs from the right edge with index 0 rightmost; any other
    /// value leaves every slot at the origin.
    /// </summary>
    public int typeCan;
    /// <summary>
    /// How far each card overlaps its left neighbour: (count × card width − widget width) / (count
    /// − 1), clamped to at least 0. Example: 10 cards 100 wide in a 700 wide widget give 300 / 9 ≈
    /// 33.3.
    /// </summary>
    private float khoach;
    /// <summary>
    /// Card width taken from the widget height times 243/309, so height 309 gives 243; recomputed
    /// in Start and on each card creation, and truncated to int when given to a sprite.
    /// </summary>
    public float _wightCard;
    private Timer _timer;
    /// <summary>
    /// Index into arrNumberCards of the card dealt last; -1 means none yet, and FixedUpdate
    /// increments it before each addCard.
    /// </summary>
    private int cardNext;
    /// <summary>
    /// While true, FixedUpdate keeps dealing; addCard clears it when it places the last number.
    /// </summary>
    public bool dealCardEnable;
    public int typeChi;
    private int[] _arrNumberCards;
    /// <summary>
    /// Face numbers used when turning cards over: entry i is shown on arrCards[i], so it must be at
    /// least as long as arrCards.
    /// </summary>
    public int[] arrCardNuberBaCay;
    public bool isMute;
    public bool isUsePool;
    /// <summary>
    /// Found by name in Start; needed whenever isUsePool is set, both to take cards and to return
    /// them in clearTuPhom.
    /// </summary>
    private GameObject goPoolCard;
    /// <summary>
    /// Number of face-down cards turned by latbaiOne since the last reset.
    /// </summary>
    private int numberLatBaiLieng = 0;
    /// <summary>
    /// FixedUpdate's pacing pair: isChiaBai is true from one deal until timeDeakCard has counted
    /// down to zero.
    /// </summary>
    private bool isChiaBai = false;
    private float timeDeakCard = 0.1f; 
    public int[] arrNumberCards
    {
        get
        {
            return _arrNumberCards;
        }
        set
        {
            cardNext = -1;
            dealCardEnable = false;
            // Assigning a hand stops any deal in progress and rewinds cardNext, so dealCard() must
            // follow to show it. Example: 5 numbers, card width 120 and widget width 500 give (600
            // − 500) / 4 = 25; with widget width 700 the result is negative and becomes 0.
            khoach = ((float)value.Length * _wightCard - (float)gameObject.GetComponent<UIWidget>().width) / ((float)value.Length - 1);
            if (khoach < 0)
                khoach = 0;
            _arrNumberCards = value;
        }
    }
    // Use this for initialization
    void Start()
    {
        // Has to run before any layout: _wightCard stays zero until then, and every slot is
        // computed from it.
        arrCards = new List<GameObject>();
        _wightCard = gameObject.GetComponent<UIWidget>().height * 243 / 309;
        goPoolCard = GameObject.Find("goPoolCards");
    }
    /// <summary>
    /// Empties the list and removes every child of this transform, listed or not. Both loops repeat
    /// while children remain, so each call has to take the first child off this transform at once.
    /// NGUITools.Destroy detaches the object before destroying it. returnPool likewise has to move
    /// the object to another parent, or the loop does not end.
    /// </summary>
    public void clearTuPhom()
    {
        arrCards.Clear();
        if (!isUsePool)
            while (gameObject.transform.childCount > 0)
            {
                NGUITools.Destroy(gameObject.transform.GetChild(0).gameObject);
            }
        else
            while (gameObject.transform.childCount > 0)
            {
                goPoolCard.GetComponent<PoolCards>().returnPool(transform.GetChild(0).gameObject);
            }
    }
    /// <summary>
    /// Starts a deal from the first number of arrNumberCards, and FixedUpdate does the rest;
    /// _typeXapXep is reset so a later sort orders by indexCard.
    /// </summary>
    public void dealCard()
    {
        cardNext = -1;
        _typeXapXep = true;
        dealCardEnable = true;
    }

    void _timer_Elapsed(System.Object sender, System.Timers.ElapsedEventArgs e)
    {
        cardNext++;
        if (cardNext < _arrNumberCards.Length)
        {
            dealCardEnable = true;
        }
        else
        {
            dealCardEnable = false;
            _timer.Enabled = false;
        }
    }
    /// <summary>
    /// Collects cards whose indexCard matches each number, in the order of arrNumber. Every match
    /// is added, so a number held twice yields two entries, and a number with no card adds nothing.
    /// </summary>
    private List<GameObject> getarrTUCardPhom(int[] arrNumber)
    {
        List<GameObject> listTemp = new List<GameObject>();
        foreach (int i in arrNumber)
        {
            foreach (GameObject g in arrCards)
            {
                if (g.GetComponent<TUCard>().indexCard == i)
                {
                    listTemp.Add(g);
                }
            }
        }
        return listTemp;
    }
    /// <summary>
    /// Removes from arrCards the first card matching each number, leaving the object a child of
    /// this transform; when nothing matches, Find returns null and Remove changes nothing.
    /// </summary>
    void removeMangAN(int[] arrNumber)
    {
        foreach (int card in arrNumber)
        {
            int numberCard = card;
            GameObject cardRemove = arrCards.Find(xx => xx.GetComponent<TUCard>().indexCard == numberCard);
            arrCards.Remove(cardRemove);
        }
    }
    /// <summary>
    /// When any card is raised (isPush), the order is kept and only the key goes back to indexCard;
    /// sapXep then lowers every card. Otherwise the key flips and the cards are re-sorted with the
    /// _arrPhomKhiAn group in front.
    /// </summary>
    public void sapXepPhomWhenClickNutDemLA()
    {
        bool isCheckPush = false;
        foreach (GameObject go in arrCards)
        {
            if (go.GetComponent<TUCard>().isPush == true)
            {
                isCheckPush = true;
                break;
            }
        }
        if (isCheckPush)
        {
            _typeXapXep = true;
        }
        else
        {
            _typeXapXep = !_typeXapXep;
            List<GameObject> arrTemp = new List<GameObject>();
            if (_arrPhomKhiAn.Length > 0)
            {
                arrTemp = getarrTUCardPhom(_arrPhomKhiAn);
                removeMangAN(_arrPhomKhiAn);
            }
            // List.Sort is not stable, so cards with equal modNameCard can change places between
            // calls.
            arrCards.Sort(delegate (GameObject x, GameObject y)
            {
                if (_typeXapXep)
                {
                    return x.GetComponent<TUCard>().indexCard.CompareTo(y.GetComponent<TUCard>().indexCard);
                }
                else
                {
                    return x.GetComponent<TUCard>().modNameCard.CompareTo(y.GetComponent<TUCard>().modNameCard);
                }
            });
            // The front group keeps the order of _arrPhomKhiAn and the sorted rest follows;
            // arrCards now refers to this new list.
            arrTemp.AddRange(arrCards);
            arrCards = arrTemp;
        }
        sapXep();
    }
    /// <summary>
    /// Same re-sort as sapXepPhomWhenClickNutDemLA, but raised cards do not block it; for the
    /// plugin named here the key is always indexCard. For other plugins it alternates: starting
    /// from false, one call sorts by indexCard and the next by modNameCard.
    /// </summary>
    public void sapXepPhomWhenClickNut()
    {
        if (GameInfo.name_plugin_select.Equals("LobbyDemLaPlugin"))
        {
            _typeXapXep = true;
        }
        else
        {
            _typeXapXep = !_typeXapXep;
        }
        List<GameObject> arrTemp = new List<GameObject>();
        if (_arrPhomKhiAn.Length > 0)
        {
            arrTemp = getarrTUCardPhom(_arrPhomKhiAn);
            removeMangAN(_arrPhomKhiAn);
        }

        arrCards.Sort(delegate (GameObject x, GameObject y)
        {
            if (_typeXapXep)
            {
                return x.GetComponent<TUCard>().indexCard.CompareTo(y.GetComponent<TUCard>().indexCard);
            }
            else
            {
                return x.GetComponent<TUCard>().modNameCard.CompareTo(y.GetComponent<TUCard>().modNameCard);
            }
        });
        arrTemp.AddRange(arrCards);
        arrCards = arrTemp;
        sapXep();
    }
    /// <summary>
    /// Main layout pass. For each card in list order it sets the overlap, sets depth, clears
    /// isPush, reparents the card here and resizes it to the widget height and card width. It then
    /// tweens the card over 0.3 s to its slot.
    /// </summary>
    public void sapXep()
    {

        khoach = ((float)arrCards.Count * _wightCard - (float)gameObject.GetComponent<UIWidget>().width) / ((float)arrCards.Count - 1);
        if (khoach < 0)
            khoach = 0;

        for (int i = 0; i < arrCards.Count; i++)
        {
            GameObject cardObj = arrCards[i];

            //update distance điểm cho tu bai
            cardObj.GetComponent<TUCard>().distanceCard = khoach;

            // Depth follows list order so each card draws over its left neighbour;
            // getCardFromIndex and doiViTri find neighbours through depthCard.
            cardObj.GetComponent<UISprite>().depth = gameObject.GetComponent<UIWidget>().depth + i;
            cardObj.GetComponent<TUCard>().depthCard = gameObject.GetComponent<UIWidget>().depth + i;
            cardObj.GetComponent<TUCard>().isPush = false;
            cardObj.transform.parent = gameObject.transform;
            cardObj.GetComponent<UISprite>().height = gameObject.GetComponent<UIWidget>().height;
            cardObj.GetComponent<UISprite>().width = (int)_wightCard;
            float wCha = gameObject.GetComponent<UIWidget>().width / 2;
            Vector3 posCard = new Vector3(0, 0, 0);
            // typeCan only matters when the cards fit; with overlap the row always starts at the
            // left edge.
            if (khoach == 0)
            {
                if (typeCan == 0) //can giua
                {
                    // Centered: the row is count × width wide and starts at minus half of it.
                    // Example: 3 cards 100 wide give x = -100, 0, 100.
                    float ch = (_wightCard + (arrCards.Count - 1) * _wightCard);
                    float fromOrigilPart = -ch / 2;
                    float fromOrigilPartCanLe = fromOrigilPart + i * _wightCard + _wightCard / 2;
                    posCard = new Vector3(fromOrigilPartCanLe, 0, 0);
                }
                else if (typeCan == -1) // can trai
                {
                    // Left packed: the first card's left edge sits on the widget's left edge.
                    // Example: widget 600 and cards 100 wide give x = -250, -150, -50 and so on.
                    float fromOrigilPartCanLe = -gameObject.GetComponent<UIWidget>().width / 2 + i * _wightCard + _wightCard / 2;
                    posCard = new Vector3(fromOrigilPartCanLe, 0, 0);
                }
                else if (typeCan == 1) // can phai
                {
                    // Right packed, mirrored: for the same sizes index 0 is at x = 250, then 150,
                    // then 50.
                    float fromOrigilPartCanLe = gameObject.GetComponent<UIWidget>().width / 2 - i * _wightCard - _wightCard / 2;
                    posCard = new Vector3(fromOrigilPartCanLe, 0, 0);
                }
            }
            else
            {
                // Overlapping: each step is width − khoach, and the first card's left edge sits on
                // the widget's left edge, so the last card's right edge lands on the right edge.
                // Example: 10 cards 100 wide, widget 700, khoach ≈ 33.3 give x = -300 for i = 0
                // and x = 300 for i = 9.
                float fromOrigilPartCanLe = ((float)i) * _wightCard - (float)i * khoach + _wightCard / 2 - gameObject.GetComponent<UIWidget>().width / 2;
                posCard = new Vector3(fromOrigilPartCanLe, 0, 0);
            }
            // currentPosLocal keeps the slot, so doiViTri and addArrCardViewNew can read it
            // without waiting for the tween.
            cardObj.GetComponent<TUCard>().currentPosLocal = posCard;
            TweenPosition.Begin(cardObj, 0.3f, posCard);
        }
    }
    /// <summary>
    /// Uses the same slot rules as sapXep, but cards are placed at once instead of tweened. The
    /// first three get a fixed tilt of +15°, -15° and +15°, and later cards keep whatever rotation
    /// they had.
    /// </summary>
    public void sapXepPoker()
    {
        khoach = ((float)arrCards.Count * _wightCard - (float)gameObject.GetComponent<UIWidget>().width) / ((float)arrCards.Count - 1);
        if (khoach < 0)
            khoach = 0;
        for (int i = 0; i < arrCards.Count; i++)
        {
            GameObject cardObj = arrCards[i];

            //update distance điểm cho tu bai
            cardObj.GetComponent<TUCard>().distanceCard = khoach;

            cardObj.GetComponent<UISprite>().depth = gameObject.GetComponent<UIWidget>().depth + i;
            cardObj.GetComponent<TUCard>().depthCard = gameObject.GetComponent<UIWidget>().depth + i;
            cardObj.GetComponent<TUCard>().isPush = false;
            cardObj.transform.parent = gameObject.transform;
            cardObj.GetComponent<UISprite>().height = gameObject.GetComponent<UIWidget>().height;
            cardObj.GetComponent<UISprite>().width = (int)_wightCard;
            float wCha = gameObject.GetComponent<UIWidget>().width / 2;
            Vector3 posCard = new Vector3(0, 0, 0);
            if (khoach == 0)
            {
                if (typeCan == 0) //can giua
                {
                    float ch = (_wightCard + (arrCards.Count - 1) * _wightCard);
                    float fromOrigilPart = -ch / 2;
                    float fromOrigilPartCanLe = fromOrigilPart + i * _wightCard + _wightCard / 2;
                    posCard = new Vector3(fromOrigilPartCanLe, 0, 0);
                }
                else if (typeCan == -1) //can trai
                {
                    float fromOrigilPartCanLe = -gameObject.GetComponent<UIWidget>().width / 2 + i * _wightCard + _wightCard / 2;
                    posCard = new Vector3(fromOrigilPartCanLe, 0, 0);
                }
                else if (typeCan == 1) //can phai
                {
                    float fromOrigilPartCanLe = gameObject.GetComponent<UIWidget>().width / 2 - i * _wightCard - _wightCard / 2;
                    posCard = new Vector3(fromOrigilPartCanLe, 0, 0);
                }
            }
            else
            {
                float fromOrigilPartCanLe = ((float)i) * _wightCard - (float)i * khoach + _wightCard / 2 - gameObject.GetComponent<UIWidget>().width / 2;
                posCard = new Vector3(fromOrigilPartCanLe, 0, 0);
            }
            if (i == 0)
            {
                cardObj.transform.localRotation = Quaternion.Euler(0f, 0f, 15f);
            }
            else if (i == 1)
            {
                cardObj.transform.localRotation = Quaternion.Euler(0f, 0f, -15f);
            }
            else if (i == 2)
            {
                cardObj.transform.localRotation = Quaternion.Euler(0f, 0f, 15f);
            }
            cardObj.GetComponent<TUCard>().currentPosLocal = posCard;
            cardObj.transform.localPosition = posCard;
        }
    }
    /// <summary>
    /// Adds the card for arrNumberCards[indexCard] with depth set by indexCard, always on the
    /// centered slot for the full hand length whatever khoach is, and tweens it there over 0.2 s.
    /// </summary>
    public void addCardNew(int indexCard)
    {
        GameObject _currentCardTemp = createCard(arrNumberCards[indexCard]);
        _currentCardTemp.GetComponent<UISprite>().depth = gameObject.GetComponent<UIWidget>().depth + indexCard;
        _currentCardTemp.GetComponent<TUCard>().depthCard = gameObject.GetComponent<UIWidget>().depth + indexCard;
        Vector3 posCard;
        {
            float ch = (_wightCard + (arrNumberCards.Length - 1) * _wightCard);
            float fromOrigilPart = -ch / 2;
            float fromOrigilPartCanLe = fromOrigilPart + indexCard * _wightCard + _wightCard / 2;
            posCard = new Vector3(fromOrigilPartCanLe, 0, 0);
        }
        // Minus this object's localPosition is, when this object has no rotation or scale, the
        // origin of its parent, so the card appears to fly in from there.
        _currentCardTemp.transform.localPosition = new Vector3(-gameObject.transform.localPosition.x, -gameObject.transform.localPosition.y, 0);
        _currentCardTemp.GetComponent<TUCard>().currentPosLocal = posCard;
        arrCards.Add(_currentCardTemp);
        TweenPosition.Begin(_currentCardTemp, 0.2f, posCard);
    }
    /// <summary>
    /// One dealing step for arrNumberCards[cardNext]; the caller must already have moved cardNext
    /// into range. Slots are computed for the full hand length, so each card lands where the
    /// finished row will hold it. Example: a 5-card hand with khoach 0 and width 100 sends cardNext
    /// 2 to x = 0.
    /// </summary>
    public void addCard()
    {
        khoach = ((float)arrNumberCards.Length * _wightCard - (float)gameObject.GetComponent<UIWidget>().width) / ((float)arrNumberCards.Length - 1);
        if (khoach < 0)
            khoach = 0;
        // Reaching the last index stops FixedUpdate from dealing again.
        if (cardNext == arrNumberCards.Length - 1)
        {
            dealCardEnable = false;
        }

        GameObject _currentCardTemp = null;
        if (!isUsePool)
            _currentCardTemp = createCard(arrNumberCards[cardNext]);
        else
            _currentCardTemp = createCardPool(arrNumberCards[cardNext]);

        _currentCardTemp.GetComponent<UISprite>().depth = gameObject.GetComponent<UIWidget>().depth + cardNext;
        _currentCardTemp.GetComponent<TUCard>().depthCard = gameObject.GetComponent<UIWidget>().depth + cardNext;

        Vector3 posCard;
        if (khoach == 0)
        {
            float ch = (_wightCard + (arrNumberCards.Length - 1) * _wightCard);
            float fromOrigilPart = -ch / 2;
            float fromOrigilPartCanLe = fromOrigilPart + cardNext * _wightCard + _wightCard / 2;
            posCard = new Vector3(fromOrigilPartCanLe, 0, 0);
        }
        else
        {
            float fromOrigilPartCanLe = ((float)cardNext) * _wightCard - (float)cardNext * khoach + _wightCard / 2 - gameObject.GetComponent<UIWidget>().width / 2;
            posCard = new Vector3(fromOrigilPartCanLe, 0, 0);
        }
        // The poker tilt applies only to the first three numbers dealt.
        if (isPoker)
        {
            if (cardNext == 0)
            {
                _currentCardTemp.transform.localRotation = Quaternion.Euler(0f, 0, 15f);

            }
            else if (cardNext == 1)
            {
                _currentCardTemp.transform.localRotation = Quaternion.Euler(0f, 0, -15f);
            }
            else if (cardNext == 2)
            {
                _currentCardTemp.transform.localRotation = Quaternion.Euler(0f, 0, 15f);
            }
        }
        _currentCardTemp.transform.localPosition = new Vector3(-gameObject.transform.localPosition.x, -gameObject.transform.localPosition.y, 0);

        _currentCardTemp.GetComponent<TUCard>().currentPosLocal = posCard;
        _currentCardTemp.GetComponent<TUCard>().updateSizeParent();
        arrCards.Add(_currentCardTemp);
        // With isMauBinh the card jumps straight to its slot; otherwise a coroutine starts the 0.2
        // s tween one frame later, from the start position set above.
        if (!isMauBinh)
        {
            StartCoroutine(updatePosCard(_currentCardTemp, posCard));
        }
        else
        {
            _currentCardTemp.transform.localPosition = posCard;
        }
        // A sound plays only for hands under 5 cards, with isMute off and both global sound
        // switches on.
        if (!isMute && GameInfo.enableSound && arrNumberCards != null && arrNumberCards.Length < 5 && Save.isSound)
            _currentCardTemp.GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Waits one frame before tweening; meanwhile the card shows at the start position that addCard
    /// gave it.
    /// </summary>
    IEnumerator updatePosCard(GameObject cardView, Vector3 posCard)
    {
        yield return null;
        TweenPosition.Begin(cardView, 0.2f, posCard);
    }
    /// <summary>
    /// Gets a card from the pool, or instantiates the prefab for the current mode and parents it
    /// here when the pool returns null. A pooled card goes through moveChild2Parent with the same
    /// start point that addCard uses. Both paths are then set up alike, including the isPush reset
    /// that createCard does not do.
    /// </summary>
    private GameObject createCardPool(int indexcard)
    {
        GameObject goCard = null;
        string nameCardLabel = convertNumberToNameCard(indexcard);
        if (goPoolCard == null)
        {
            Debug.Log("clgt");
        }

        goCard = goPoolCard.GetComponent<PoolCards>().useObjectInPool();
        if (isMauBinh)
        {
            if (goCard == null)
            {
                Debug.Log("su dung pool");
                goCard = (GameObject)Instantiate(Resources.Load("card_maubinh")) as GameObject;

                goCard.transform.localPosition = new Vector3(0, 0, 0);
                goCard.transform.parent = gameObject.transform;
            }
            else
            {
                goPoolCard.GetComponent<PoolCards>().moveChild2Parent(goCard, gameObject, new Vector3(-gameObject.transform.localPosition.x, -gameObject.transform.localPosition.y, 0));
            }
        }
        else
        {
            if (goCard == null)
            {
                goCard = (GameObject)Instantiate(Resources.Load("card")) as GameObject;

                goCard.transform.localPosition = new Vector3(0, 0, 0);
                goCard.transform.parent = gameObject.transform;
            }
            else
            {
                Debug.Log("su dung pool");
                goPoolCard.GetComponent<PoolCards>().moveChild2Parent(goCard, gameObject, new Vector3(-gameObject.transform.localPosition.x, -gameObject.transform.localPosition.y, 0));
            }
        }
        goCard.GetComponent<TUCard>().nameCard = nameCardLabel;
        goCard.GetComponent<TUCard>().indexCard = indexcard;
        // modNameCard is the number modulo 4 and is the second sort key; 13, for example, gives 1.
        goCard.GetComponent<TUCard>().modNameCard = indexcard % 4;
        goCard.GetComponent<TUCard>().isMauBinh = isMauBinh;
        goCard.GetComponent<TUCard>().distanceCard = khoach;
        goCard.GetComponent<TUCard>().isDisTouch = isDisTouch;
        goCard.GetComponent<TUCard>().isPush = false;
        // _wightCard is refreshed from the widget height here, so resizing the widget changes the
        // card width from the next created card on.
        _wightCard = gameObject.GetComponent<UIWidget>().height * 243 / 309;
        goCard.GetComponent<UISprite>().height = gameObject.GetComponent<UIWidget>().height;
        goCard.GetComponent<UISprite>().width = (int)_wightCard;
        if (isMauBinh)
        {
            // For isMauBinh the inner collider is half the sprite size less 8 and less 4, using
            // integer halves: a 97×127 sprite gives 40×59.
            goCard.GetComponent<TUCard>().goSubContain.GetComponent<BoxCollider2D>().size = new Vector2(goCard.GetComponent<UISprite>().width / 2 - 8, goCard.GetComponent<UISprite>().height / 2 - 4);
        }
        if (isDisTouch)
            goCard.GetComponent<UIDragDropItem>().enabled = false;

        goCard.transform.localScale = new Vector3(1, 1, 1);
        // With _isBaCay the card is dealt face down: the back sprite shows, x scale is -1, and
        // nameCard becomes "111". No name built by convertNumberToNameCard equals "111", so
        // latbaiAll later turns these cards.
        if (_isBaCay)
        {
            goCard.GetComponent<UISprite>().spriteName = "gp_card_up";

            goCard.transform.localScale = new Vector3(-1, 1, 1);
            goCard.GetComponent<UIButton>().normalSprite = "gp_card_up";
            goCard.GetComponent<TUCard>().nameCard = "111";
        }
        else
        {
            goCard.GetComponent<UISprite>().spriteName = nameCardLabel;
            goCard.GetComponent<UIButton>().normalSprite = nameCardLabel;
        }
        return goCard;
    }
    /// <summary>
    /// Version of createCardPool that always instantiates; callers set the card's position after it
    /// returns.
    /// </summary>
    GameObject createCard(int indexcard)
    {
        string nameCardLabel = convertNumberToNameCard(indexcard);
        GameObject goCard = null;
        if (isMauBinh)
        {
            goCard = (GameObject)Instantiate(Resources.Load("card_maubinh")) as GameObject;
        }
        else
        {
            goCard = (GameObject)Instantiate(Resources.Load("card")) as GameObject;
        }
        goCard.transform.localPosition = new Vector3(0, 0, 0);
        goCard.transform.parent = gameObject.transform;
        goCard.GetComponent<TUCard>().nameCard = nameCardLabel;
        goCard.GetComponent<TUCard>().indexCard = indexcard;
        goCard.GetComponent<TUCard>().modNameCard = indexcard % 4;
        goCard.GetComponent<TUCard>().isMauBinh = isMauBinh;
        goCard.GetComponent<TUCard>().distanceCard = khoach;
        goCard.GetComponent<TUCard>().isDisTouch = isDisTouch;
        _wightCard = gameObject.GetComponent<UIWidget>().height * 243 / 309;
        goCard.GetComponent<UISprite>().height = gameObject.GetComponent<UIWidget>().height;
        goCard.GetComponent<UISprite>().width = (int)_wightCard;
        if (isMauBinh)
        {
            goCard.GetComponent<TUCard>().goSubContain.GetComponent<BoxCollider2D>().size = new Vector2(goCard.GetComponent<UISprite>().width / 2 - 8, goCard.GetComponent<UISprite>().height / 2 - 4);
        }
        if (isDisTouch)
            goCard.GetComponent<UIDragDropItem>().enabled = false;
        goCard.transform.localScale = new Vector3(1, 1, 1);
        if (_isBaCay)
        {
            goCard.GetComponent<UISprite>().spriteName = "gp_card_up";
            goCard.transform.localScale = new Vector3(-1, 1, 1);
            goCard.GetComponent<UIButton>().normalSprite = "gp_card_up";
            goCard.GetComponent<TUCard>().nameCard = "111";
        }
        else
        {
            goCard.GetComponent<UISprite>().spriteName = nameCardLabel;
            goCard.GetComponent<UIButton>().normalSprite = nameCardLabel;
        }
        return goCard;
    }
    /// <summary>
    /// Turns off the BoxCollider2D of each listed card; cards added later are not affected.
    /// </summary>
    public void disableTouchCard()
    {
        foreach (GameObject go in arrCards)
        {
            go.GetComponent<TUCard>().GetComponent<BoxCollider2D>().enabled = false;
        }
    }
    /// <summary>
    /// Each number not already held gets a new card starting at vecte − this.localPosition, which
    /// treats vecte as a point in the parent's space; sapXep then tweens all cards to their slots.
    /// isClear only clears when fewer than 3 cards are held. Duplicates inside arrcard are skipped
    /// too, because each new card joins arrCards before the next number is checked.
    /// </summary>
    public void insertNumberFromOther(int[] arrcard, bool isSort, Vector3 vecte, bool isClear)
    {
        if (isClear && arrCards.Count < 3)
            clearTuPhom();
        for (int i = 0; i < arrcard.Length; i++)
        {
            bool isCheck = false;
            foreach (GameObject go in arrCards)
            {
                if (go.GetComponent<TUCard>().indexCard == arrcard[i])
                {
                    isCheck = true;
                    break;
                }
            }
            if (!isCheck)
            {
                GameObject goCard = createCard(arrcard[i]);
                Vector3 pCha = this.transform.localPosition; //chính là  vị trí của tu bài
                Vector3 posCard = vecte - pCha;
                goCard.transform.localPosition = posCard;
                arrCards.Add(goCard);
            }
        }
        if (isSort)
        {
            List<GameObject> arrTemp = new List<GameObject>();
            if (_arrPhomKhiAn.Length > 0)
            {
                arrTemp = getarrTUCardPhom(_arrPhomKhiAn);
                removeMangAN(_arrPhomKhiAn);
            }
            arrCards.Sort(delegate (GameObject x, GameObject y)
            {
                if (_typeXapXep)
                {
                    return x.GetComponent<TUCard>().indexCard.CompareTo(y.GetComponent<TUCard>().indexCard);
                }
                else
                {
                    return x.GetComponent<TUCard>().modNameCard.CompareTo(y.GetComponent<TUCard>().modNameCard);
                }
            });
            arrTemp.AddRange(arrCards);
            arrCards = arrTemp;
        }
        sapXep();
    }
    /// <summary>
    /// Replaces the whole hand. sapXepPoker sets positions directly, so the vecte start point is
    /// overwritten in the same call and no movement is seen.
    /// </summary>
    public void insertNumberFromOtherPoker(int[] arrcard, Vector3 vecte)
    {
        clearTuPhom();
        for (int i = 0; i < arrcard.Length; i++)
        {
            bool isCheck = false;
            foreach (GameObject go in arrCards)
            {
                if (go.GetComponent<TUCard>().indexCard == arrcard[i])
                {
                    isCheck = true;
                    break;
                }
            }
            if (!isCheck)
            {
                GameObject goCard = createCard(arrcard[i]);
                Vector3 pCha = this.transform.localPosition; //chính là  vị trí của tu bài
                Vector3 posCard = vecte - pCha;
                goCard.transform.localPosition = posCard;
                arrCards.Add(goCard);
            }
        }
        sapXepPoker();
    }
    /// <summary>
    /// Replaces the hand, tilting the new cards from arrcard[0] and arrcard[1] by +15° and -15°. It
    /// ends with sapXep, which keeps these rotations and tweens the cards from vecte to their
    /// slots.
    /// </summary>
    public void insertCardPoker(int[] arrcard, Vector3 vecte)
    {
        clearTuPhom();
        for (int i = 0; i < arrcard.Length; i++)
        {
            bool isCheck = false;
            foreach (GameObject go in arrCards)
            {
                if (go.GetComponent<TUCard>().indexCard == arrcard[i])
                {
                    isCheck = true;
                    break;
                }
            }
            if (!isCheck)
            {
                GameObject goCard = createCard(arrcard[i]);
                if (i == 0)
                {
                    goCard.transform.localRotation = Quaternion.Euler(0f, 0f, 15f);
                }
                else if (i == 1)
                {
                    goCard.transform.localRotation = Quaternion.Euler(0f, 0f, -15f);
                }
                Vector3 pCha = this.transform.localPosition; //chính là  vị trí của tu bài
                Vector3 posCard = vecte - pCha;
                goCard.transform.localPosition = posCard;
                arrCards.Add(goCard);
            }
        }
        sapXep();
    }
    /// <summary>
    /// Adds a card for every number with no check against cards already held, each starting at
    /// minus this object's localPosition, then optionally sorts and lays out.
    /// </summary>
    public void insertNumber(int[] arrcard, bool isSort)
    {
        khoach = (((float)arrCards.Count + arrcard.Length) * _wightCard - (float)gameObject.GetComponent<UIWidget>().width) / ((float)arrCards.Count + arrcard.Length - 1);

        for (int i = 0; i < arrcard.Length; i++)
        {
            GameObject goCard = createCard(arrcard[i]);
            Vector3 pCha = transform.localPosition; //chính là  vị trí của tu bài
            Vector3 posCard = new Vector3(0, 0, 0) - pCha;

            goCard.transform.localPosition = posCard;
            arrCards.Add(goCard);
        }
        if (isSort)
        {
            List<GameObject> arrTemp = new List<GameObject>();
            if (_arrPhomKhiAn.Length > 0)
            {
                arrTemp = getarrTUCardPhom(_arrPhomKhiAn);
                removeMangAN(_arrPhomKhiAn);
            }
            arrCards.Sort(delegate (GameObject x, GameObject y)
            {
                if (_typeXapXep)
                {
                    return x.GetComponent<TUCard>().indexCard.CompareTo(y.GetComponent<TUCard>().indexCard);
                }
                else
                {
                    return x.GetComponent<TUCard>().modNameCard.CompareTo(y.GetComponent<TUCard>().modNameCard);
                }
            });
            arrTemp.AddRange(arrCards);
            arrCards = arrTemp;
        }
        sapXep();
    }
    /// <summary>
    /// Adds a new card for each number, laid out as if these were the only cards. Overlap and slots
    /// use the parameter's length, which hides the property of the same name. Cards start at
    /// posOther − this.localPosition and tween to their slots over 0.2 s; depthCard is not set
    /// here.
    /// </summary>
    public void addArrCardNumber(int[] arrNumberCards, Vector3 posOther, bool roate)
    {
        khoach = ((float)arrNumberCards.Length * _wightCard - (float)gameObject.GetComponent<UIWidget>().width) / ((float)arrNumberCards.Length - 1);
        if (khoach < 0)
            khoach = 0;
        for (int i = 0; i < arrNumberCards.Length; i++)
        {
            GameObject goCard = createCard(arrNumberCards[i]);
            goCard.GetComponent<UISprite>().depth = gameObject.GetComponent<UIWidget>().depth + i;

            Vector3 posCard;
            if (khoach == 0)
            {
                // When the cards fit they step by 5/6 of a card width, so neighbours overlap by a
                // sixth. Example: 3 cards 120 wide step by 100 and ch = 320, giving x = -100, 0,
                // 100.
                float ch = (_wightCard + (arrNumberCards.Length - 1) * _wightCard * 5 / 6);
                float fromOrigilPart = -ch / 2;
                float fromOrigilPartCanLe = fromOrigilPart + i * _wightCard * 5 / 6 + _wightCard / 2;
                posCard = new Vector3(fromOrigilPartCanLe, 0, 0);
            }
            else
            {
                float fromOrigilPartCanLe = ((float)i) * _wightCard - (float)i * khoach + _wightCard / 2 - gameObject.GetComponent<UIWidget>().width / 2;
                posCard = new Vector3(fromOrigilPartCanLe, 0, 0);
            }

            goCard.transform.localPosition = new Vector3(posOther.x - gameObject.transform.localPosition.x, posOther.y - gameObject.transform.localPosition.y, 0);
            goCard.GetComponent<TUCard>().currentPosLocal = posCard;
            arrCards.Add(goCard);
            TweenPosition.Begin(goCard, 0.2f, posCard);
            if (roate)
            {
                // Random tilt: r is in 0..99, even r gives -8 × (r % 3 + 1) and odd r gives +8 ×
                // (r % 3 + 1), so the angle is one of ±8, ±16, ±24. Example: r = 10 gives -16 and
                // r = 7 gives 16.
                int radomNumber = UnityEngine.Random.Range(0, 100);
                if (radomNumber % 2 == 0)
                {
                    radomNumber = -8 * (radomNumber % 3 + 1);
                }
                else
                {
                    radomNumber = 8 * (radomNumber % 3 + 1);
                }
                goCard.transform.localRotation = Quaternion.Euler(0f, 0, radomNumber);
            }
        }
    }
    /// <summary>
    /// Adds missing cards the way insertNumberFromOther does. It then rebuilds arrCards to hold
    /// exactly the cards named in arrcard, one per number and in arrcard's order. Held cards not
    /// named drop out of the list but stay children of this transform until clearTuPhom.
    /// </summary>
    public void insertNumberU(int[] arrcard, bool isSort, Vector3 vecte, bool isClear)
    {
        if (isClear && arrCards.Count < 3)
            clearTuPhom();
        for (int i = 0; i < arrcard.Length; i++)
        {
            bool isCheck = false;
            foreach (GameObject go in arrCards)
            {
                if (go.GetComponent<TUCard>().indexCard == arrcard[i])
                {
                    isCheck = true;
                    break;
                }
            }
            if (!isCheck)
            {
                GameObject goCard = createCard(arrcard[i]);
                Vector3 pCha = transform.localPosition; //chính là  vị trí của tu bài
                Vector3 posCard = vecte - pCha;
                goCard.transform.localPosition = posCard;
                arrCards.Add(goCard);
            }
        }

        List<GameObject> arrTemp = new List<GameObject>();
        for (int i = 0; i < arrcard.Length; i++)
        {
            foreach (GameObject go in arrCards)
            {
                if (go.GetComponent<TUCard>().indexCard == arrcard[i])
                {
                    arrTemp.Add(go);
                    break;
                }
            }
        }
        arrCards = arrTemp;
        sapXep();
    }
    /// <summary>
    /// Takes existing card objects into the hand; sapXep at the end reparents them here.
    /// </summary>
    public void insertTuCard(List<GameObject> tucard, bool isSort, bool isEat)
    {
        foreach (GameObject go in tucard)
        {
            arrCards.Add(go);
            // Only for the plugin named here and with isEat set are cards marked eaten, made
            // touchable and tinted with their disabled color.
            if (GameInfo.name_plugin_select.Equals("LobbyPhomPlugin") && isEat)
            {
                go.GetComponent<TUCard>().isCardEat = true;
                go.GetComponent<TUCard>().isDisTouch = false;
                go.GetComponent<UIButton>().defaultColor = go.GetComponent<UIButton>().disabledColor;
            }
        }
        if (isSort)
        {
            List<GameObject> arrTemp = new List<GameObject>();
            if (_arrPhomKhiAn.Length > 0)
            {
                arrTemp = getarrTUCardPhom(_arrPhomKhiAn);
                removeMangAN(_arrPhomKhiAn);
            }
            arrCards.Sort(delegate (GameObject x, GameObject y)
            {
                if (_typeXapXep)
                {
                    return x.GetComponent<TUCard>().indexCard.CompareTo(y.GetComponent<TUCard>().indexCard);
                }
                else
                {
                    return x.GetComponent<TUCard>().modNameCard.CompareTo(y.GetComponent<TUCard>().modNameCard);
                }
            });
            arrTemp.AddRange(arrCards);
            arrCards = arrTemp;
        }
        sapXep();
    }

    /// <summary>
    /// Moves existing card views under this object without adding them to arrCards. Each card's new
    /// offset is its old slot plus the old parent's localPosition minus the new parent's
    /// localPosition. That keeps the card in place when both parents share one parent and carry no
    /// rotation or scale.
    /// </summary>
    public void addArrCardViewNew(List<GameObject> arrCardsView, bool isRotate)
    {
        khoach = ((float)arrCardsView.Count * _wightCard - (float)gameObject.GetComponent<UIWidget>().width) / ((float)arrCardsView.Count - 1);
        if (khoach < 0)
            khoach = 0;
        for (int i = 0; i < arrCardsView.Count; i++)
        {
            GameObject goCard = arrCardsView[i];
            goCard.GetComponent<UISprite>().depth = gameObject.GetComponent<UIWidget>().depth + i;
            goCard.GetComponent<TUCard>().distanceCard = khoach;

            // currentPosLocal is the old slot, not the live position, so a card still mid-tween is
            // placed where it was heading.
            Vector3 posLocalCap3 = goCard.GetComponent<TUCard>().currentPosLocal; //pos local so với cap 3
            Vector3 posCap3 = goCard.transform.parent.transform.localPosition; // pos cap 3 
            Vector3 posDWord = posLocalCap3 + posCap3;
            goCard.transform.parent = gameObject.transform;
            Vector3 posCap4 = goCard.transform.parent.transform.localPosition;
            Vector3 posDWorldAfter = posDWord - posCap4;

            goCard.GetComponent<UISprite>().height = gameObject.GetComponent<UIWidget>().height;
            goCard.GetComponent<UISprite>().width = (int)_wightCard;
            Vector3 posCard;
            if (khoach == 0)
            {
                // Centered slots: x = i × w + w/2 − n × w/2, the same row as sapXep's centered
                // case.
                float ch = (_wightCard * arrCardsView.Count / 2);
                float fromOrigilPartCanLe = i * _wightCard + _wightCard / 2 - ch;
                posCard = new Vector3(fromOrigilPartCanLe, 0, 0);
            }
            else
            {
                float fromOrigilPartCanLe = ((float)i) * _wightCard - (float)i * khoach + _wightCard / 2 - gameObject.GetComponent<UIWidget>().width / 2;
                posCard = new Vector3(fromOrigilPartCanLe, 0, 0);
            }
            goCard.transform.localPosition = posDWorldAfter;
            goCard.GetComponent<TUCard>().currentPosLocal = posCard;
            // Only with isRotate is the card tweened to its slot and tilted at random as in
            // addArrCardNumber; otherwise it stays at the carried-over offset and only
            // currentPosLocal holds the slot.
            if (isRotate)
            {
                TweenPosition.Begin(goCard, 0.2f, posCard);
                int radomNumber = UnityEngine.Random.Range(0, 100);
                if (radomNumber % 2 == 0)
                {
                    radomNumber = -8 * (radomNumber % 3 + 1);
                }
                else
                {
                    radomNumber = 8 * (radomNumber % 3 + 1);
                }
                goCard.transform.localRotation = Quaternion.Euler(0f, 0, radomNumber);
            }
        }
    }

    /// <summary>
    /// Finds a card by depthCard rather than by list index, returning null when none has that
    /// depth.
    /// </summary>
    GameObject getCardFromIndex(int indexDegth)
    {
        GameObject goCard = null;
        foreach (GameObject go in arrCards)
        {
            if (go.GetComponent<TUCard>().depthCard == indexDegth)
            {
                goCard = go;
                break;
            }
        }
        return goCard;
    }
    /// <summary>
    /// Returns the first held card with this number, or null.
    /// </summary>
    GameObject getCardByNumber(int indexCard)
    {
        GameObject goCard = null;
        foreach (GameObject go in arrCards)
        {
            if (go.GetComponent<TUCard>().indexCard == indexCard)
            {
                goCard = go;
                break;
            }
        }
        return goCard;
    }
    /// <summary>
    /// Swaps cardMove with the card one depth to its left (isLeft) or right. The neighbour takes
    /// cardMove's slot and depth and tweens there over 0.1 s. cardMove receives the neighbour's
    /// slot and depth but is not tweened here, and arrCards order is unchanged. At either end of
    /// the row no card has that depth, so nothing changes.
    /// </summary>
    public void doiViTri(GameObject cardMove, bool isLeft)
    {
        int vecteDoi = -1;
        if (isLeft) //di chuyen ben trai
        {
            vecteDoi = -1;
        }
        else
        {
            vecteDoi = 1;
        }
        // The clone keeps cardMove's old currentPosLocal and depthCard after cardMove is
        // overwritten, and is destroyed at the end.
        GameObject cardTemp = GameObject.Instantiate(cardMove);
        GameObject go = getCardFromIndex((cardMove.GetComponent<TUCard>().depthCard + vecteDoi));
        if (go != null)
        {
            cardMove.GetComponent<TUCard>().currentPosLocal = go.GetComponent<TUCard>().currentPosLocal;
            cardMove.GetComponent<TUCard>().depthCard = go.GetComponent<TUCard>().depthCard;
            cardMove.GetComponent<UISprite>().depth = go.GetComponent<TUCard>().depthCard;

            go.GetComponent<TUCard>().currentPosLocal = new Vector3(cardTemp.GetComponent<TUCard>().currentPosLocal.x, 0, 0);
            go.GetComponent<TUCard>().depthCard = cardTemp.GetComponent<TUCard>().depthCard;
            go.GetComponent<TUCard>().isPush = false;
            go.GetComponent<UISprite>().depth = cardTemp.GetComponent<TUCard>().depthCard;
            TweenPosition.Begin(go, 0.1f, go.GetComponent<TUCard>().currentPosLocal);
        }
        Destroy(cardTemp);
    }
    /// <summary>
    /// Takes the cards for the given numbers out of the hand and returns them still parented here,
    /// skipping numbers not held; orderWhenMoveCards then closes the gap.
    /// </summary>
    public List<GameObject> getListCardRemove(int[] arrIndexCard)
    {
        List<GameObject> arr = new List<GameObject>();
        for (int i = 0; i < arrIndexCard.Length; i++)
        {
            GameObject goCatch = getCardByNumber(arrIndexCard[i]);
            if (goCatch != null)
            {
                arrCards.Remove(goCatch);
                arr.Add(goCatch);
            }
        }
        orderWhenMoveCards();
        return arr;
    }
    public void setNumberAgien(int[] arrCard)
    {

    }
    /// <summary>
    /// Shows face arrCardNuberBaCay[i] on arrCards[i] for every card and tweens scale back to 1,
    /// which flips cards created with x scale -1; TUCard.nameCard is not changed.
    /// </summary>
    public void latbaiAllMauBinh()
    {
        for (int i = 0; i < arrCards.Count; i++)
        {
            GameObject go = arrCards[i];
            string nameCardLabel = convertNumberToNameCard(arrCardNuberBaCay[i]);
            go.GetComponent<UISprite>().spriteName = nameCardLabel;
            TweenScale.Begin(go, 0.5f, new Vector3(1, 1, 1));
            go.GetComponent<UIButton>().normalSprite = nameCardLabel;
        }
    }
    /// <summary>
    /// Like latbaiAllMauBinh, but skips cards whose nameCard already equals the target name, and
    /// resets the latbaiOne counter.
    /// </summary>
    public void latbaiAll()
    {
        numberLatBaiLieng = 0;
       
        for (int i = 0; i < arrCards.Count; i++)
        {
            GameObject go = arrCards[i];
            string nameCardLabel = convertNumberToNameCard(arrCardNuberBaCay[i]);
            if (go.GetComponent<TUCard>().nameCard.Equals(nameCardLabel))
            {
                continue;
            }
            go.GetComponent<UISprite>().spriteName = nameCardLabel;
            TweenScale.Begin(go, 0.5f, new Vector3(1, 1, 1));
            go.GetComponent<UIButton>().normalSprite = nameCardLabel;
        }
    }
    /// <summary>
    /// Turns one card to the face of its own indexCard. A card still showing the back sprite counts
    /// toward numberLatBaiLieng. On the third such card the counter resets, and btn_LatBai is
    /// hidden when the root has a LiengVC.
    /// </summary>
    public void latbaiOne(GameObject cardTemp)
    {
        if (cardTemp.GetComponent<UISprite>().spriteName.Equals("gp_card_up"))
        {
            numberLatBaiLieng++;
        }
        if (numberLatBaiLieng >= 3)
        {
            numberLatBaiLieng = 0;
            if (gameObject.transform.root.GetComponent<LiengVC>() != null)
            {
                gameObject.transform.root.GetComponent<LiengVC>().btn_LatBai.SetActive(false);
            }
        }
        string nameCardLabel = convertNumberToNameCard(cardTemp.GetComponent<TUCard>().indexCard);
        TweenScale.Begin(cardTemp, 0.5f, new Vector3(1, 1, 1));
        cardTemp.GetComponent<UIButton>().normalSprite = nameCardLabel;
    }
    /// <summary>
    /// Lists every child of this transform, which can include cards no longer in arrCards; the
    /// local list hides the field of the same name.
    /// </summary>
    public List<GameObject> getListAll()
    {
        List<GameObject> arrCards = new List<GameObject>();
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            arrCards.Add(gameObject.transform.GetChild(i).gameObject);
        }
        return arrCards;
    }
    /// <summary>
    /// Calls pushCard on every held card matching each number; unlike convertCardsPush it does not
    /// stop at the first match.
    /// </summary>
    public void pushPhom(int[] arrca)
    {
        foreach (int g in arrca)
        {
            foreach (GameObject go in arrCards)
            {
                if (go.GetComponent<TUCard>().indexCard == g)
                {
                    go.GetComponent<TUCard>().pushCard();
                }
            }
        }
    }
    /// <summary>
    /// Maps numbers to held cards, first match each, in input order; numbers not held are left out,
    /// so the result can be shorter than the input.
    /// </summary>
    public List<GameObject> convertCardsPush(int[] arrCardIndexName)
    {
        List<GameObject> arrCardPush = new List<GameObject>();
        foreach (int g in arrCardIndexName)
        {
            foreach (GameObject go in arrCards)
            {
                if (go.GetComponent<TUCard>().indexCard == g)
                {
                    arrCardPush.Add(go);
                    break;
                }
            }
        }
        return arrCardPush;
    }
    /// <summary>
    /// Drops the given cards from the list without destroying them, then lays out the rest.
    /// </summary>
    public void removeCardsPhom(List<GameObject> cardView)
    {
        foreach (GameObject go in cardView)
        {
            arrCards.Remove(go);
        }
        sapXep();
    }
    /// <summary>
    /// Same as removeCardsPhom, but picks the cards by number through convertCardsPush.
    /// </summary>
    public void removeCardsPush(int[] arrCard)
    {
        List<GameObject> cardRemove = convertCardsPush(arrCard);
        khoach = ((float)(arrCards.Count - arrCard.Length) * _wightCard - (float)gameObject.GetComponent<UIWidget>().width) / ((float)(arrCards.Count - arrCard.Length)- 1);
        foreach (GameObject go in cardRemove)
        {
            arrCards.Remove(go);
        }
        sapXep();
    }
    /// <summary>
    /// Numbers of raised cards in list order; empty when none is raised.
    /// </summary>
    public int[] getArrCardPush()
    {
        List<int> arrTemp = new List<int>();
        foreach (GameObject go in arrCards)
        {
            if (go.GetComponent<TUCard>().isPush == true)
            {
                arrTemp.Add(go.GetComponent<TUCard>().indexCard);
            }
        }
        return arrTemp.ToArray();
    }
    public void resetCardPush()
    {
        foreach (GameObject go in arrCards)
        {
            go.GetComponent<TUCard>().downCard();
        }
    }
    /// <summary>
    /// Lighter layout than sapXep: it rewrites depth and isPush and tweens each card over 0.2 s. It
    /// does not reparent, resize, update distanceCard or read typeCan, so with no overlap the row
    /// is always centered.
    /// </summary>
    public void orderWhenMoveCards()
    {
        khoach = ((float)arrCards.Count * _wightCard - (float)gameObject.GetComponent<UIWidget>().width) / ((float)arrCards.Count - 1);
        if (khoach < 0)
            khoach = 0;

        for (int i = 0; i < arrCards.Count; i++)
        {
            GameObject goCard = arrCards[i];
            goCard.GetComponent<TUCard>().depthCard = gameObject.GetComponent<UIWidget>().depth + i;
            goCard.GetComponent<UISprite>().depth = gameObject.GetComponent<UIWidget>().depth + i;
            goCard.GetComponent<TUCard>().isPush = false;

            Vector3 posCard;
            if (khoach == 0)
            {
                float ch = (_wightCard + (arrCards.Count - 1) * _wightCard);
                float fromOrigilPart = -ch / 2;
                float fromOrigilPartCanLe = fromOrigilPart + i * _wightCard + _wightCard / 2;
                posCard = new Vector3(fromOrigilPartCanLe, 0, 0);
            }
            else
            {
                float fromOrigilPartCanLe = ((float)i) * _wightCard - (float)i * khoach + _wightCard / 2 - gameObject.GetComponent<UIWidget>().width / 2;
                posCard = new Vector3(fromOrigilPartCanLe, 0, 0);
            }
            goCard.GetComponent<TUCard>().currentPosLocal = posCard;

            TweenPosition.Begin(goCard, 0.2f, posCard);
        }
    }
    /// <summary>
    /// Removes the first listed card with this number and destroys the first child with it; the
    /// remaining cards keep their slots, leaving a gap until a later layout call.
    /// </summary>
    public void removeOneCard(int indexCard)
    {
        foreach (GameObject go in arrCards)
        {
            if (go.GetComponent<TUCard>().indexCard == indexCard)
            {
                arrCards.Remove(go);
                // The break right after Remove is needed: continuing a foreach over a list that
                // has just changed throws.
                break;
            }
        }
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            if (gameObject.transform.GetChild(i).GetComponent<TUCard>().indexCard == indexCard)
            {
                Destroy(gameObject.transform.GetChild(i).gameObject);
                break;
            }
        }
    }
    /// <summary>
    /// Builds a sprite name from a number k and a letter picked by number % 4 (0 gives b, 1 t, 2 r,
    /// 3 c). In five of the six branches k = number / 4 + 1, so 13 gives "4t". In the second branch
    /// k = number / 4, shifted so that 0..10 become 3..13 and 11..12 become 1..2: 0 gives "3b" and
    /// 44 gives "1b". An unmatched plugin yields "0".
    /// </summary>
    string convertNumberToNameCard(int number)
    {
        int k = 0;
        string textName = string.Empty;
        string plugin = GameInfo.name_plugin_select;
        if (plugin.Equals("LobbyO3cPlugin"))
        {
            int textNameId = number % 4;
            textName = "c";
            if (textNameId == 0)
            {
                textName = "b";
            }
            else if (textNameId == 1)
            {
                textName = "t";
            }
            else if (textNameId == 3)
            {
                textName = "c";
            }
            else if (textNameId == 2)
            {
                textName = "r";
            }
            k = number / 4 + 1;
        }
        else if (plugin.Equals("LobbyDemLaPlugin"))
        {

            int textNameId = number % 4;
            textName = "c";
            if (textNameId == 0)
            {
                textName = "b";
            }
            else if (textNameId == 1)
            {
                textName = "t";
            }
            else if (textNameId == 2)
            {
                textName = "r";
            }
            else if (textNameId == 3)
            {
                textName = "c";
            }
            k = number / 4;
            if (k <= 10)
            {
                k += 3;
            }
            else
            {
                k -= 10;
            }
        }
        else if (plugin.Equals("LobbyPhomPlugin"))
        {
            int textNameId = number % 4;
            textName = "c";
            if (textNameId == 0)
            {
                textName = "b";
            }
            else if (textNameId == 1)
            {
                textName = "t";
            }
            else if (textNameId == 2)
            {
                textName = "r";
            }
            else if (textNameId == 3)
            {
                textName = "c";
            }
            k = number / 4 + 1;
        }
        else if (plugin.Equals("LobbyLiengPlugin"))
        {
            Debug.Log("id card" + number);
            int textNameId = number % 4;
            textName = "c";
            if (textNameId == 0)
            {
                textName = "b";
            }
            else if (textNameId == 1)
            {
                textName = "t";
            }
            else if (textNameId == 2)
            {
                textName = "r";
            }
            else if (textNameId == 3)
            {
                textName = "c";
            }
            k = number / 4 + 1;
        }
        else if (plugin.Equals("LobbyPockerPlugin"))
        {
            int textNameId = number % 4;
            textName = "c";
            if (textNameId == 0)
            {
                textName = "b";
            }
            else if (textNameId == 1)
            {
                textName = "t";
            }
            else if (textNameId == 3)
            {
                textName = "c";
            }
            else if (textNameId == 2)
            {
                textName = "r";
            }
            k = number / 4 + 1;
        }
        else if (plugin.Equals("LobbyChinesePokerPlugin"))
        {
            int textNameId = number % 4;
            textName = "c";
            if (textNameId == 0)
            {
                textName = "b";
            }
            else if (textNameId == 1)
            {
                textName = "t";
            }
            else if (textNameId == 3)
            {
                textName = "c";
            }
            else if (textNameId == 2)
            {
                textName = "r";
            }
            k = number / 4 + 1;
        }
        // Any k above 13 yields the back sprite name; in a +1 branch, number 52 gives k = 14.
        string textt = k.ToString() + textName.ToString();
        if (k > 13)
        {
            textt = "gp_card_up";
        }
        return textt;
    }

    void dealCardNew()
    {
        StartCoroutine(delayDealCard());
    }
    IEnumerator delayDealCard()
    {
        if (dealCardEnable)
        {
            cardNext++;
            addCard();
        }
        yield return new WaitForSeconds(0.1f);
        if (dealCardEnable)
            dealCardNew();
    }
    /// <summary>
    /// Paces dealing: while dealCardEnable is set it deals one card, then counts timeDeakCard down
    /// from 0.1 s before the next. Inside FixedUpdate, Time.deltaTime is the fixed step, so with a
    /// 0.02 s step the countdown ends after about five steps and the following step deals. The last
    /// deal leaves isChiaBai true, so after the next dealCard() the first card waits out the rest
    /// of that countdown.
    /// </summary>
    void FixedUpdate()
    {
        if (dealCardEnable)
        {
            if (!isChiaBai)
            {
                timeDeakCard = 0.1f;
                isChiaBai = true;
                cardNext++;
                addCard();
            }
            else
            {
                timeDeakCard = timeDeakCard - Time.deltaTime;
                if (timeDeakCard <= 0)
                {
                    isChiaBai = false;
                }
            }
        }
    }

    /// <summary>
    /// Tints held cards named in arrCardEat with their disabled color, the look insertTuCard gives
    /// eaten cards, without changing isCardEat or the touch flags.
    /// </summary>
    public void toMauCardAnReconnect(int[] arrCardEat)
    {
        foreach(int index in arrCardEat)
        {
            foreach(GameObject go in arrCards)
            {
                if(index == go.GetComponent<TUCard>().indexCard)
                {
                    go.GetComponent<UIButton>().defaultColor = go.GetComponent<UIButton>().disabledColor;
                    break;
                }
            }
        }
    }
}
