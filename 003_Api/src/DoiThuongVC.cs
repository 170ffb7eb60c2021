/*
 * Drives a reward-exchange screen in which the player trades in-game money for phone cards, items
 * or transfers, talking to the server over a shared socket. Start subscribes to the socket
 * engine's plugin and private message events and asks for the card list; each server reply then
 * arrives in onPluginMessageEvent, which fills the static lists in GameInfo and rebuilds the
 * matching NGUI grid. The tab methods only highlight buttons, clear the grid and send a request,
 * so the grid is filled when the reply comes back, not when the tab is clicked. A card click
 * stores the chosen entry in tempEdXacNhan and opens a confirm panel, and clickXacNhan sends the
 * exchange for that entry. OnDestroy removes both event handlers.
 */
using UnityEngine;
using System.Collections;
using System;
using Telsarex.Electroserver5.Api;
using System.Collections.Generic;
using GameUtils;

public class DoiThuongVC : MonoBehaviour
{
    
    bool isPush = false;
    bool isThoat = false;
    GameObject goSocket;
    public UILabel lblUseName;//ten nguoi dung
    public UILabel lblMoney;//so tien nguoi dung
    public UILabel lbNotify;
    public GameObject gridTuyen;
    public GameObject gridNhanThuong;
    public GameObject panelHuongdan;
    public GameObject panelDoi;
    public UIInput tfSdt;
    public GameObject gridHuongdan;
    public GameObject goTheCao;
    public GameObject goDienThoai;
    public GameObject goMTBang;
    public GameObject goMTinh;
    public GameObject goPhuKien;
    public GameObject goLichSu;
    public GameObject goChuyenKhoan;
    public GameObject panelDoithanhcong;
    public UILabel lbDoithanhcong;
    /// <summary>
    /// Item type of the grid last built by reloadGird; clickXacNhan sends it with the exchange
    /// request.
    /// </summary>
    int typeXacNhan = 1;
    /// <summary>
    /// Name (key "2") of the entry last clicked; the success message for cmd 500 quotes it.
    /// </summary>
    string tempName = string.Empty;
    int type_list = 0;//0 la thẻ thường    1 là chuyển khoản
    float default_GripPosX;
    float default_GripCellW;
    float default_GripCellH;
    public GameObject panelChuaDoiThuong;
    EsObject[] arrHuongDan;
    public GameObject panelHDDetail;
    /// <summary>
    /// Entry the player last clicked in the card grid. It is not cleared after a successful
    /// exchange, so clickXacNhan can resend for the same entry.
    /// </summary>
    EsObject tempEdXacNhan;
    /// <summary>
    /// Set from NewsPlugin cmd 505. Once it holds text, clickHuongDan no longer requests the reward
    /// history when the cache is empty.
    /// </summary>
    public UILabel lblcontent;
	public GameObject gO_Help;

    void Start () {
        // Hides any loading overlay left from the previous scene before this screen requests its
        // own data.
        PelviRexLoadView.instance.hiddenLoading();
        PelviRexMess.instance.addTo(gameObject);
        PelviRexLoadView.instance.addTo(gameObject);
        lblUseName.text = User.userName;
        lblMoney.text = GameInfo.convertMoney (User.money);
		lbNotify.text = Save.strNotify;
        panelHuongdan.SetActive(false);
        panelHDDetail.SetActive(false);
        panelDoithanhcong.SetActive(false);
        // Reparents the confirm panel under this object and resets its local position and scale,
        // so it shows centred at normal size whatever its parent was in the scene.
        panelDoi.transform.parent = gameObject.transform;
        panelDoi.transform.localPosition = new Vector3(0,0,0);
        panelDoi.transform.localScale = new Vector3(1,1,1);
        panelDoi.SetActive (false);
        panelChuaDoiThuong.SetActive(false);
        goSocket = GameObject.Find("PelviRexSocket");
        isPush = false;
        // Both handlers must be removed in OnDestroy; otherwise the engine keeps calling into a
        // destroyed component after the scene changes.
        goSocket.GetComponent<PelviRexSocket>().eser.Engine.PluginMessageEvent += onPluginMessageEvent;
        goSocket.GetComponent<PelviRexSocket>().eser.Engine.PrivateMessageEvent += onPrivateMessageEvent;
        // The cached lists are emptied so data from an earlier visit is never shown; clickHuongDan
        // in particular treats an empty listItemNhanThuong as the signal to fetch again.
        GameInfo.listCardOut.Clear();
        GameInfo.listItemVatPham.Clear();
        GameInfo.listItemNhanThuong.Clear();
        // load list card
        PelviRexLoadView.instance.showLoading();
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getListCard());

        // Layout values reloadGird puts back on gridTuyen on every rebuild: columns 285 apart,
        // rows 260 apart, with the grid origin at x -425.
        default_GripPosX = -425;
        default_GripCellH = 260;
        default_GripCellW = 285;
        StartCoroutine(loadElementDelay());

    }

    /// <summary>
    /// yield null resumes on the next frame, so these visibility settings are applied after the
    /// first frame instead of inside Start.
    /// </summary>
    IEnumerator loadElementDelay() {
        yield return null;
        panelHuongdan.SetActive(false);
        gridTuyen.SetActive(true);
        gridNhanThuong.SetActive(false);
    }
    /// <summary>
    /// Shows a server push message in the notice label for a while, then onFinishNotify restores
    /// the stored notice.
    /// </summary>
    private void onPrivateMessageEvent(PrivateMessageEvent ev)
    {
        Debug.Log("sadasda asda sdas" + ev.Message);
        lbNotify.text = ev.Message;
        // Starts the timer on the goLichSu object with 10 and hooks its finish event; each message
        // adds one subscription.
        TuTimer.instance(goLichSu).Begin(10);
        goLichSu.GetComponent<TuTimer>().onFinish += onFinishNotify;
    }
    private void onFinishNotify(float timeDiff, GameObject goParent) {
        // Removes itself before restoring the text, so each subscription fires once.
        goLichSu.GetComponent<TuTimer>().onFinish -= onFinishNotify;
		lbNotify.text = Save.strNotify;
    }
    /// <summary>
    /// Builds one card per entry of listItem into gridTuyen. Each card's button children carry the
    /// entry index i, which the click handlers use to read GameInfo.listCardOut[i]. This only lines
    /// up because every caller passes GameInfo.listCardOut itself.
    /// </summary>
    private void reloadGird(List<EsObject> listItem, int type) 
    {
        typeXacNhan = type;
        string nhamang = string.Empty;
        string logo = string.Empty;
        int maxline = 4;
        Debug.Log("sreloadGird");
        // Cell size and position are reset on every rebuild, so a layout change made elsewhere
        // does not carry over.
        gridTuyen.GetComponent<UIGrid>().cellHeight = default_GripCellH;
        gridTuyen.GetComponent<UIGrid>().cellWidth = default_GripCellW;
        gridTuyen.transform.localPosition = new Vector3(default_GripPosX, -10, 0);
        if (listItem.Count > 0){
            for (int i = 0; i < listItem.Count; i++)
            {
                    EsObject edCard = listItem[i];
                    GameObject card = null;
                    // Types 1 to 5 use the card prefab; any other type uses the transfer cell
                    // prefab.
                    if (type == 1 || type == 2 || type == 3 || type == 4 || type == 5)
                    {
                        card = (GameObject)Instantiate(Resources.Load("pf_doithuong_card"));
                    }
                    else {
                        //chuyen khoan
                        card = (GameObject)Instantiate(Resources.Load("pf_cellChuyenKhoan"));
                    }
                    
                //pf:card
                // type=1 là thẻ điện thoại
                if (type == 1)
                {
                    card.transform.GetChild(0).GetComponent<MyButtonData>().ButtonIntValue = i;
                    card.transform.GetChild(4).GetComponent<MyButtonData>().ButtonIntValue = i;
                    card.transform.GetChild(5).GetComponent<MyButtonData>().ButtonIntValue = i;
                    card.transform.GetChild(1).GetComponent<UILabel>().text = GameInfo.convertMoneyNum(edCard.getString("3", string.Empty).ToString()) + " VNĐ";
                    card.transform.GetChild(2).GetComponent<UILabel>().text = GameInfo.convertMoneyNum(edCard.getString("4", string.Empty).ToString()) + " $";
                    nhamang = edCard.getString("2", string.Empty).ToString();
                    logo = string.Empty;
                    card.transform.GetChild(4).gameObject.SetActive(true);
                    card.transform.GetChild(5).gameObject.SetActive(false);
                    // The operator logo is chosen by a substring test on the name, and each logo
                    // gets its own width and height. A name matching none of the three leaves logo
                    // empty, so the button's normal sprite becomes an empty name.
                    if (nhamang.Contains("Viettel"))
                    {
                        logo = "co_viettel";
                        card.transform.GetChild(4).GetComponent<UISprite>().width = 126;
                        card.transform.GetChild(4).GetComponent<UISprite>().height = 76;
                    }
                    else if (nhamang.Contains("Vina"))
                    {
                        card.transform.GetChild(4).GetComponent<UISprite>().width = 220;
                        card.transform.GetChild(4).GetComponent<UISprite>().height = 56;
                        logo = "co_vina";
                    }
                    else if (nhamang.Contains("Mobi"))
                    {
                        card.transform.GetChild(4).GetComponent<UISprite>().width = 211;
                        card.transform.GetChild(4).GetComponent<UISprite>().height = 51;
                        logo = "co_mobi";
                    }
                    //icon nhà mạng
                    card.transform.GetChild(3).GetComponent<UILabel>().text = nhamang;
                    card.transform.GetChild(4).GetComponent<UIButton>().normalSprite = logo;
                    // Phone cards always open the plain confirm panel through clickListenner.
                    EventDelegate.Add(card.transform.GetChild(0).GetComponent<UIButton>().onClick, clickListenner);
                }
                else
                {
                    // Item layout: child 5 (a texture) replaces the logo child 4, the background
                    // is set to co_bg_item, and the picture is downloaded from the URL in key "5".
                    card.transform.GetChild(0).GetComponent<MyButtonData>().ButtonIntValue = i;
                    card.transform.GetChild(4).GetComponent<MyButtonData>().ButtonIntValue = i;
                    card.transform.GetChild(5).GetComponent<MyButtonData>().ButtonIntValue = i;

                    card.transform.GetChild(5).gameObject.SetActive(true);
                    card.transform.GetChild(4).gameObject.SetActive(false);
                    card.transform.GetChild(0).GetComponent<UISprite>().atlas.name = "OutGame";
                    card.transform.GetChild(0).GetComponent<UISprite>().spriteName = "co_bg_item";
                    card.transform.GetChild(0).GetComponent<UIButton>().normalSprite = "co_bg_item";
                    card.transform.GetChild(1).GetComponent<UILabel>().text = GameInfo.convertMoneyNum(edCard.getString("3", string.Empty).ToString()) + " VNĐ";
                    card.transform.GetChild(2).GetComponent<UILabel>().text = GameInfo.convertMoneyNum(edCard.getString("4", string.Empty).ToString()) + " $";
                    card.transform.GetChild(3).GetComponent<UILabel>().text = edCard.getString("2", string.Empty).ToString();
                    Debug.Log("url " + edCard.getString("5", string.Empty) + "/" + card.transform.GetChild(5).gameObject.name);
                    WWW www = new WWW(edCard.getString("5", string.Empty));
                    // The download runs as a coroutine; GetImageUrl checks that the card still
                    // exists, because the grid may be cleared before the image arrives.
                    StartCoroutine(GetImageUrl(www, card.transform.GetChild(5).gameObject));
                    // type_list decides the handler: 1 opens the transfer panel, 0 opens the item
                    // confirm panel. It reads type_list at build time, so the value set by the
                    // last tab click applies.
                    EventDelegate.Add(card.transform.GetChild(0).GetComponent<UIButton>().onClick, type_list == 1 ? new EventDelegate.Callback(clickListennerChuyenKhoan) : clickListennerVatPham);
                } 
                card.transform.parent = gridTuyen.transform;
                card.transform.localScale = new Vector3(1, 1, 1);
                //reload grid
                gridTuyen.GetComponent<UIGrid>().repositionNow = true;

            }
        }
         // Four cards per row; with cell width 285 from the origin at x -425, a full row covers
         // four columns 285 apart.
         gridTuyen.GetComponent<UIGrid>().maxPerLine = maxline;
    }

    /// <summary>
    /// Builds the reward-history rows into gridNhanThuong from keys "68" and "71". The card code
    /// and serial (keys "67" and "66") are shown only when key "27" is 1. Key "69" equal to 0 shows
    /// the pending status; any other value shows the paid status.
    /// </summary>
    private void reloadGirdNhanThuong(List<EsObject> listItem)
    {
        if (listItem.Count > 0)
        {
            for (int i = 0; i < listItem.Count; i++)
            {
                EsObject edCard = listItem[i];
                GameObject card = (GameObject)Instantiate(Resources.Load("pf_nhanthuong"));
                //card
                card.transform.GetChild(0).GetComponent<MyButtonData>().ButtonIntValue = i;
                card.transform.GetChild(1).GetComponent<UILabel>().text = edCard.getString("68", string.Empty).ToString();
                card.transform.GetChild(2).GetComponent<UILabel>().text = edCard.getString("71", string.Empty).ToString();
                if (edCard.getInteger("27", 0) == 1)
                {
                    card.transform.GetChild(3).GetComponent<UILabel>().text = "Mã thẻ : " + edCard.getString("67", string.Empty).ToString() + "\nSeri thẻ :" + edCard.getString("66", string.Empty).ToString();
                }
                else
                {
                    card.transform.GetChild(3).GetComponent<UILabel>().text = string.Empty;
                }
                if (edCard.getInteger("69", 0) == 0)
                {
                    card.transform.GetChild(4).GetComponent<UILabel>().text = "Xét duyệt";
                }
                else
                {
                    card.transform.GetChild(4).GetComponent<UILabel>().text = "Đã trả";
                }
                
                card.transform.parent = gridNhanThuong.transform;
                card.transform.localScale = new Vector3(1, 1, 1);
            }
        }
        else
        {
            // An empty list shows the no-rewards panel instead of rows. The panel is never hidden
            // again here.
            panelChuaDoiThuong.SetActive(true);
        }
        
        int maxline = 1;
        gridNhanThuong.GetComponent<UIGrid>().maxPerLine = maxline;
        gridNhanThuong.GetComponent<UIGrid>().repositionNow = true;
    }
    /// <summary>
    /// Builds the guide list from arrHuongDan, which must already be set. Each row's button stores
    /// its index, so onClickListenerHuongDan can look up the same entry.
    /// </summary>
    private void reloadGirdHuongDan()
    {
        Util.Log("reload huiong dan ");
        for (int i = 0; i < arrHuongDan.Length; i++)
        {
            EsObject edHuongDan = arrHuongDan[i];
            GameObject card = (GameObject)Instantiate(Resources.Load("pf_tintuc"));
            card.transform.GetChild(0).GetComponent<MyButtonData>().ButtonIntValue = i;
            card.transform.GetChild(1).GetComponent<UILabel>().text = edHuongDan.getString("73", string.Empty).ToString();
            card.transform.GetChild(2).GetComponent<UILabel>().text = edHuongDan.getString("74", string.Empty).ToString();
            card.transform.parent = gridHuongdan.transform;
            card.transform.localScale = new Vector3(1, 1, 1);
            EventDelegate.Add(card.transform.GetChild(0).GetComponent<UIButton>().onClick, onClickListenerHuongDan);
        }
        int maxline = 1;
        gridHuongdan.GetComponent<UIGrid>().maxPerLine = maxline;
        gridHuongdan.GetComponent<UIGrid>().repositionNow = true;
    }
    /// <summary>
    /// Opens the guide detail panel for the clicked row, with key "74" as the title and key "75" as
    /// the body, read from arrHuongDan by the row's stored index.
    /// </summary>
    public void onClickListenerHuongDan()
    {
        Util.Log("RUn onClick listener ");
        int val = UIButton.current.gameObject.GetComponent<MyButtonData>().ButtonIntValue;
        Util.Log(val.ToString());
        EsObject edHuongDan = arrHuongDan[val];
        panelHDDetail.SetActive(true);
        panelHDDetail.transform.GetChild(2).GetComponent<UILabel>().text = edHuongDan.getString("74", string.Empty);
        panelHDDetail.transform.GetChild(4).transform.GetChild(0).GetComponent<UILabel>().text = edHuongDan.getString("75", string.Empty);

    }
    /// <summary>
    /// Waits for the download to finish. Casting to UnityEngine.Object makes the null test use
    /// Unity's check, which also treats a destroyed card as null. A failed download leaves the
    /// texture unchanged.
    /// </summary>
    public IEnumerator GetImageUrl(WWW www, GameObject go)
    {
        yield return www;
        if (www.error == null && (UnityEngine.Object)go != null)
        {
            go.GetComponent<UITexture>().mainTexture = www.texture;
        }
    }
    /// <summary>
    /// Hiển thị panel xác nhận
    /// </summary>
    public void clickListenner()
    {
        // UIButton.current is the button whose onClick is running, so the stored index identifies
        // the clicked card in GameInfo.listCardOut.
        int val = UIButton.current.gameObject.GetComponent<MyButtonData>().ButtonIntValue;
        Util.Log(val.ToString());
        tempEdXacNhan = GameInfo.listCardOut[val];
        panelDoi.SetActive(true);
        // The prompt shows the amount from key "4" and the name from key "2". The exchange itself
        // is sent later, by clickXacNhan.
        panelDoi.transform.GetChild(3).GetComponent<UILabel>().text = "Bạn có chắc chắn muốn đổi " + GameInfo.convertMoneyNum(tempEdXacNhan.getString("4", string.Empty)) + " Vàng \n lấy  gói vật phẩm " + tempEdXacNhan.getString("2", string.Empty) + "?";
        tempName = tempEdXacNhan.getString("2", string.Empty);

    }
    /// <summary>
    /// Same flow as clickListenner, for cards built in the item branch of reloadGird with type_list
    /// 0.
    /// </summary>
    public void clickListennerVatPham()
    {
        int val = UIButton.current.gameObject.GetComponent<MyButtonData>().ButtonIntValue;
        Util.Log(val.ToString());
        tempEdXacNhan = GameInfo.listCardOut[val];
        //popup xac nhan
        panelDoi.SetActive(true);
        panelDoi.transform.GetChild(3).GetComponent<UILabel>().text = "Bạn có chắc chắn muốn đổi " + GameInfo.convertMoneyNum(tempEdXacNhan.getString("4", string.Empty)) + " Vàng \n lấy  gói vật phẩm " + tempEdXacNhan.getString("2", string.Empty) + "?";
        tempName = tempEdXacNhan.getString("2", string.Empty);
    }
    /// <summary>
    /// Hands off to ChuyenKhoanScript instead of the confirm panel, passing the entry's id (key
    /// "1") through its static item_id.
    /// </summary>
    public void clickListennerChuyenKhoan()
    {
        int val = UIButton.current.gameObject.GetComponent<MyButtonData>().ButtonIntValue;
        Util.Log(val.ToString());
        tempEdXacNhan = GameInfo.listCardOut[val];
        ChuyenKhoanScript.instance.setShow(gameObject);
        ChuyenKhoanScript.item_id = tempEdXacNhan.getInteger("1");
        tempName = tempEdXacNhan.getString("2", string.Empty);
    }
    /// <summary>
    /// action xac nhan de nghi doi the
    /// </summary>
    public void clickXacNhan()
    {
        if (tempEdXacNhan != null)
        {
            #region vali sdt
            if (tfSdt.GetComponent<UIInput>().value.Equals(string.Empty))
            {
                PelviRexMess.instance.setText("Mời bạn nhập số điện thoại!");
                return;
            }
            #endregion vali sdt
            PelviRexLoadView.instance.showLoading();
            // The request carries typeXacNhan, an empty string, the phone number and the entry id
            // from key "1".
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.doiTheWithEmail(typeXacNhan, string.Empty, tfSdt.GetComponent<UIInput>().value, tempEdXacNhan.getInteger("1")));
        }
    }
    /// <summary>
    /// tab the
    /// </summary>
    /// <param name="go1"></param>
    /// <param name="go2"></param>
    /// <param name="go3"></param>
    public void ButtonSelectRequest(GameObject go1, GameObject go2, GameObject go3)
    {
        Debug.Log("vlivk");
        go1.GetComponent<UIButton>().normalSprite = "co_bt3";
        go2.GetComponent<UIButton>().normalSprite = "co_bt1";
        go3.GetComponent<UIButton>().normalSprite = "co_bt1";
        if (go1.name == "bt_doithe")
        {
            PelviRexLoadView.instance.showLoading();
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getListCard());
        }
        else if (go1.name == "bt_doivatpham")
        {
            PelviRexLoadView.instance.showLoading();
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getListItem(2));
        }
        else if (go1.name == "bt_huongdan")
        {
            PelviRexLoadView.instance.showLoading();
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getNewS(2));
        }
    }
    /// <summary>
    /// Phone-card tab. It clears the grid right away so old cards vanish while the request is
    /// pending; the cmd 502 reply rebuilds it.
    /// </summary>
    public void SendListCard(){
        goTheCao.GetComponent<UIButton>().normalSprite = "co_bt3";
        goDienThoai.GetComponent<UIButton>().normalSprite = "co_bt1";
        goMTBang.GetComponent<UIButton>().normalSprite = "co_bt1";
        goMTinh.GetComponent<UIButton>().normalSprite = "co_bt1";
        goPhuKien.GetComponent<UIButton>().normalSprite = "co_bt1";
        goLichSu.GetComponent<UIButton>().normalSprite = "co_bt1";
        goChuyenKhoan.GetComponent<UIButton>().normalSprite = "co_bt1";

        panelHuongdan.SetActive(false);
        gridTuyen.SetActive(true);
        // NGUITools.Destroy detaches the child from its parent, so childCount drops on each pass
        // and the loop ends.
        while (gridTuyen.transform.childCount > 0)
        {
            NGUITools.Destroy(gridTuyen.transform.GetChild(0).gameObject);
        }
        PelviRexLoadView.instance.showLoading();
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getListCard());
    }
    public void clickDthoai(){
        SendListItem(2);
    }
    public void clickMTB(){
        SendListItem(3);
    }
    /// <summary>
    /// Clears the grid before SendListItem, which clears it again.
    /// </summary>
    public void clickMTinh(){
        while (gridTuyen.transform.childCount > 0)
        {
            NGUITools.Destroy(gridTuyen.transform.GetChild(0).gameObject);
        }
        SendListItem(4);
    }
    public void clickPhuKien(){
        while (gridTuyen.transform.childCount > 0)
        {
            NGUITools.Destroy(gridTuyen.transform.GetChild(0).gameObject);
        }
        SendListItem(5);
    }
    /// <summary>
    /// Item tabs 2 to 5. It resets type_list to 0 so the next rebuild wires cards to
    /// clickListennerVatPham. A type outside 2 to 5 skips the highlight switch but still sends the
    /// request.
    /// </summary>
    public void SendListItem(int type){
        type_list = 0;
        switch (type)
        {
            case 2:
                goDienThoai.GetComponent<UIButton>().normalSprite = "co_bt3";
                goMTBang.GetComponent<UIButton>().normalSprite = "co_bt1";
                goMTinh.GetComponent<UIButton>().normalSprite = "co_bt1";
                goPhuKien.GetComponent<UIButton>().normalSprite = "co_bt1";
                break;
            case 3:
                goDienThoai.GetComponent<UIButton>().normalSprite = "co_bt1";
                goMTBang.GetComponent<UIButton>().normalSprite = "co_bt3";
                goMTinh.GetComponent<UIButton>().normalSprite = "co_bt1";
                goPhuKien.GetComponent<UIButton>().normalSprite = "co_bt1";
                break;
            case 4:
                goDienThoai.GetComponent<UIButton>().normalSprite = "co_bt1";
                goMTBang.GetComponent<UIButton>().normalSprite = "co_bt1";
                goMTinh.GetComponent<UIButton>().normalSprite = "co_bt3";
                goPhuKien.GetComponent<UIButton>().normalSprite = "co_bt1";
                break;
            case 5:
                goDienThoai.GetComponent<UIButton>().normalSprite = "co_bt1";
                goMTBang.GetComponent<UIButton>().normalSprite = "co_bt1";
                goMTinh.GetComponent<UIButton>().normalSprite = "co_bt1";
                goPhuKien.GetComponent<UIButton>().normalSprite = "co_bt3";
                break;
        }
            goTheCao.GetComponent<UIButton>().normalSprite = "co_bt1";
            goLichSu.GetComponent<UIButton>().normalSprite = "co_bt1";
            goChuyenKhoan.GetComponent<UIButton>().normalSprite = "co_bt1";
            panelHuongdan.SetActive(false);
            gridTuyen.SetActive(true);

            while (gridTuyen.transform.childCount > 0)
            {
                NGUITools.Destroy(gridTuyen.transform.GetChild(0).gameObject);
            }
            PelviRexLoadView.instance.showLoading();
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getListItem(type));
    }
    /// <summary>
    /// Transfer tab. It sets type_list to 1, so cards built from the reply call
    /// clickListennerChuyenKhoan. Unlike the other tabs, it leaves the current grid in place until
    /// a reply rebuilds it.
    /// </summary>
    public void SendListItemChuyenKhoan(){
        type_list = 1;
        goTheCao.GetComponent<UIButton>().normalSprite = "co_bt1";
        goDienThoai.GetComponent<UIButton>().normalSprite = "co_bt1";
        goLichSu.GetComponent<UIButton>().normalSprite = "co_bt1";
        goChuyenKhoan.GetComponent<UIButton>().normalSprite = "co_bt3";
        PelviRexLoadView.instance.showLoading();
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getListItemChuyenKhoan());
    }
    /// <summary>
    /// History tab, which is highlighted through goLichSu. It rebuilds from the cached
    /// listItemNhanThuong when that list has entries. Otherwise it asks the server, but only while
    /// lblcontent is empty. The cache is cleared after each successful exchange (cmd 500), so the
    /// next visit fetches fresh data.
    /// </summary>
    public void clickHuongDan() {
        goTheCao.GetComponent<UIButton>().normalSprite = "co_bt1";
        goDienThoai.GetComponent<UIButton>().normalSprite = "co_bt1";
        goMTBang.GetComponent<UIButton>().normalSprite = "co_bt1";
        goMTinh.GetComponent<UIButton>().normalSprite = "co_bt1";
        goPhuKien.GetComponent<UIButton>().normalSprite = "co_bt1";
        goLichSu.GetComponent<UIButton>().normalSprite = "co_bt3";
        goChuyenKhoan.GetComponent<UIButton>().normalSprite = "co_bt1";
        panelHuongdan.SetActive(true);
        gridNhanThuong.SetActive(true);
        gridTuyen.SetActive(false);
        if (GameInfo.listItemNhanThuong.Count > 0)
        {
            while (gridNhanThuong.transform.childCount > 0)
            {
                NGUITools.Destroy(gridNhanThuong.transform.GetChild(0).gameObject);
            }
            reloadGirdNhanThuong(GameInfo.listItemNhanThuong);
        }
        else
        {
            if (lblcontent.text.Equals(string.Empty))
            {
                PelviRexLoadView.instance.showLoading();
                goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getListNhanThuong());
            }
        }
    }
    void Update () {
        
    }
    /// <summary>
    /// Listion response
    /// </summary>
    /// <param name="ev"></param>
    private void onPluginMessageEvent(PluginMessageEvent ev)
    {
        EsObject data = ev.Parameters;
        string pln = ev.PluginName;
        int cmd = data.getInteger("cmd", 0);
        int type = data.getInteger("27", 0);
        // exception
        if (cmd == 4)
        {
            PelviRexLoadView.instance.hiddenLoading();
            onError(ev);
            return;
        }
        if (pln.Equals("NewsPlugin"))
        {
            PelviRexLoadView.instance.hiddenLoading();
            // Only the first element's key "75" is used; a missing or empty array leaves
            // lblcontent unchanged.
            if (cmd == 505) {
                EsObject[] arrContent = ev.Parameters.getEsObjectArray("72", null);
                if (arrContent != null && arrContent.Length > 0) {
                    lblcontent.text = arrContent[0].getString("75", string.Empty);
                
                }
            }
        }
        if (pln.Equals("CashoutPlugin"))
        {
            
            PelviRexLoadView.instance.hiddenLoading();
                
            switch (cmd)
            {
                // Exchange succeeded. The new balance string comes from key "6", and LateUpdate
                // shows it. The history cache is emptied so the next visit to the history tab
                // refetches it, and the phone field is cleared for the next exchange.
                case 500:
                    User.money = data.getString("6", string.Empty);
                    GameInfo.listItemNhanThuong.Clear();
                    //hiên thị thông điệp chúc mừng đã đổi thưởng thành công
                    panelDoi.SetActive(false);
                    panelDoithanhcong.SetActive(true);
                    lbDoithanhcong.text = "Chúc mừng bạn đã đổi thưởng thành công gói " + tempName + ". Hãy vào phần Lịch sử đổi thưởng để theo dõi kết quả nhận thưởng.";
                    tfSdt.GetComponent<UIInput>().value = string.Empty;
                    break;
                case 501:
                    // list nhan thuong
                    //clear du lieu
                    if (GameInfo.listItemNhanThuong != null && GameInfo.listItemNhanThuong.Count != 0)
                    {
                        GameInfo.listItemNhanThuong.Clear();
                    }
                    //add data
                    GameInfo.arrListItemNhanThuong = ev.Parameters.getEsObjectArray("64", null);
                    if (GameInfo.arrListItemNhanThuong != null && GameInfo.arrListItemNhanThuong.Length > 0)
                    {
                        for (int i = 0; i < GameInfo.arrListItemNhanThuong.Length;i++)
                        {
                            GameInfo.listItemNhanThuong.Add(GameInfo.arrListItemNhanThuong[i]);
                        }
                        //reload grid
                        while (gridNhanThuong.transform.childCount > 0)
                        {
                            NGUITools.Destroy(gridNhanThuong.transform.GetChild(0).gameObject);
                        }
                        reloadGirdNhanThuong(GameInfo.listItemNhanThuong);
                        //Hien thi
                        panelHuongdan.SetActive(true);
                        gridNhanThuong.SetActive(true);
                        gridTuyen.SetActive(false);
                    }
                    else
                    {
                        PelviRexMess.instance.setText("Không tồn tại danh sách đổi thưởng, vui lòng liên hệ hỗ trợ !");
                    }
                    break;
                // Item list reply. Only types 1 to 5 rebuild the grid; for any other type, only
                // the panels are switched.
                case 502:
                    //list item
                    panelHuongdan.SetActive(false);
                    gridTuyen.SetActive(true);

                    if (type == 4 || type == 5 || type == 3 || type == 2 || type == 1)
                    {
                        //clear du lieu de hien thi
                        if (GameInfo.listCardOut != null && GameInfo.listCardOut.Count != 0)
                        {
                            GameInfo.listCardOut.Clear();
                        }
                        // add list item
                        GameInfo.arrListCardOut = ev.Parameters.getEsObjectArray("64", null);
                        if (GameInfo.arrListCardOut != null && GameInfo.arrListCardOut.Length > 0)
                        {
                            for (int i = 0; i < GameInfo.arrListCardOut.Length;i++)
                            {
                                GameInfo.listCardOut.Add(GameInfo.arrListCardOut[i]);
                            }

                            //reload grid
                            while (gridTuyen.transform.childCount > 0)
                            {
                                NGUITools.Destroy(gridTuyen.transform.GetChild(0).gameObject);
                            }
                            reloadGird(GameInfo.listCardOut, type);
                        }
                        else
                        {
                            PelviRexMess.instance.setText("Chưa có vật phẩm ở mục này, vui lòng liên hệ hỗ trợ !");
                        }
                    }
                    break;
                default:
                    break;
            }

        }
    }
    /// <summary>
    /// Xu ly exception cashout
    /// </summary>
    /// <param name="ev"></param>
    void onError(PluginMessageEvent ev)
    {
        int error = ev.Parameters.getInteger("ec", 0);
        switch (error)
        {
            case 60:
                PelviRexMess.instance.setText("Đổi thưởng không thành công");
                break;
            case 61:
                PelviRexMess.instance.setText("Lỗi : Bạn cần phải có tối thiểu " + GameInfo.convertMoney(ev.Parameters.getInteger("remain", 0).ToString()) + " sau khi đổi thưởng.");
                break;
            case 62:
                PelviRexMess.instance.setText("Danh sách đổi thưởng trống.");
                break;
            case 63:
                PelviRexMess.instance.setText("Cập nhật thông tin người chơi không thành công.");
                break;
            case 64:
                PelviRexMess.instance.setText("Đổi mật khẩu không thành công");
                break;
            case 65:
                PelviRexMess.instance.setText("Mật khẩu không hợp lệ.");
                break;
            case 66:
                PelviRexMess.instance.setText("Không tìm thấy thông tin người chơi.");
                break;
            case 67:
                PelviRexMess.instance.setText("Mật khẩu trống");
                break;
            case 68:
                PelviRexMess.instance.setText("Không lây được dữ liệu từ facebook.");
                break;
            case 80:
                PelviRexMess.instance.setText("Nạp thẻ không thành công");
                break;
            case 85:
                PelviRexMess.instance.setText("Không đủ level để thực hiện đổi thưởng");
                break;
            case 86:
                PelviRexMess.instance.setText("Vượt quá giới hạn đổi thưởng trong ngày");
                break;
            case 87:
                PelviRexMess.instance.setText("Để đổi thưởng yêu cầu VIP 1 trở lên. ");
                break;
            default:
                PelviRexMess.instance.setText("Lỗi đổi thưởng. ");
                break;
        }
    }
    public void onClickSettings()
    {
        PelviRexSetting.instance.setShow(gameObject);
    }
    public void clickHelp()
    {
        Util.Log("clickHelp ");
		gO_Help.SetActive (true);

    }
    public void back()
    {
        Util.Log("RUN BACK ");
        // Returns to the scene recorded in Save.lastScene; the scene change destroys this object
        // and runs OnDestroy.
        Application.LoadLevel(Save.lastScene);    
    }
   

    /// <summary>
    /// Refreshes the balance every frame, so a change to User.money, such as the one from cmd 500,
    /// shows without a separate call.
    /// </summary>
    void LateUpdate()
    {
      lblMoney.text = GameInfo.convertMoney(User.money);
    }
    void OnDestroy()
    {
        Util.Log("HUY BEN CUA CHU " + Application.loadedLevelName);
        // goSocket is null if Start never ran or if Find found no socket object; in that case
        // there is nothing to unsubscribe.
        if (goSocket != null)
        {
            goSocket.GetComponent<PelviRexSocket>().eser.Engine.PluginMessageEvent -= onPluginMessageEvent;
            goSocket.GetComponent<PelviRexSocket>().eser.Engine.PrivateMessageEvent -= onPrivateMessageEvent;
        }
    }
}
