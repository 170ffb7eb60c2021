// The host: does what the Unity player does for these scripts and no more. It makes the persistent
// "PelviRexSocket" object on the game-server stand-in, fills the scene table, loads a scene, pumps frames,
// and takes one line a step:
//   plugin <PluginName> <json>      what the server sends; a key may carry its type: "m:long", "x:float"
//   join <zoneId> <roomId> | leave  a join-room / leave-room event
//   private|public <user> <text>    a chat message
//   click <Type>.<method> [@button] [json args...]   a click on a handler, UIButton.current set to @button
//   tap <object>                    a tap on the UIButton on that object ("Ghe3/goMoiChoi": a path)
//   type <object> <text>            text typed into the UIInput on that object
//   slide <object> <value>          the UISlider on that object moved to value (0..1)
//   card <n>                        a tap on my card whose index is n
//   drag <n> [<m>]                  my card n dragged onto my card m (or onto no card)
//   load <scene>                    loads that scene (in the place of Login, which is not in this code)
//   wait <seconds>                  game time passes, and as much real time, frame by frame
// It prints each request the client sends ("-> ..."), each label whose text changes ("label path = text"), each
// sprite whose sprite changes ("sprite path = name") and each exception a script throws ("! ...").
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Text.Json;
using Telsarex.Electroserver5.Api;
using UnityEngine;

public static class Host
{
    public const float Frame = 0.05f;
    public static GameServerStandIn Server;
    public static PelviRexSocket Socket;
    static Action<string> print;

    // scene name -> (controller, seats Ghe1..GheN in arrPlayerView)
    static readonly Dictionary<string, (Type controller, int seats)> scenes = new Dictionary<string, (Type, int)>
    {
        ["Loadding"] = (typeof(Loadding), 0), ["SelectZone"] = (typeof(SelectZoneVC), 0),
        ["ChonPhong"] = (typeof(SelectRoomVC), 0), ["SelectRoom"] = (typeof(SelectRoomVC), 0),
        ["BaCay"] = (typeof(BaCayVC), 4), ["Binh"] = (typeof(BinhVC), 4), ["Lieng"] = (typeof(LiengVC), 4),
        ["GameLieng"] = (typeof(LiengVC), 4), ["Phom"] = (typeof(PhomVC), 4), ["Pocker"] = (typeof(PockerVC), 9),
        ["TlmnDemLa"] = (typeof(TienLenVC), 4), ["XocDia"] = (typeof(Xocdia), 0), ["DoiThuong"] = (typeof(DoiThuongVC), 0),
        ["Friends"] = (typeof(Friends), 0), ["TTCN"] = (typeof(TTCN), 0), ["ExpLevel"] = (typeof(ExpLevel), 0),
        ["VongQuayGiaiDen"] = (typeof(VongQuayGiaiDenVC), 0),
    };

    public static void Start(string scene, Action<string> output = null)
    {
        print = output ?? (s => { });
        PlayerLoop.Reset();
        foreach (var entry in scenes)
        {
            string name = entry.Key;
            PlayerLoop.Scenes[name] = () => Build(name, entry.Value.controller, entry.Value.seats);
        }
        GameObject go = new GameObject("PelviRexSocket");
        UnityEngine.Object.DontDestroyOnLoad(go);
        Socket = go.AddComponent<PelviRexSocket>();
        Server = new GameServerStandIn(Socket.eser);
        Server.RequestReceived += m => print("-> " + m);
        UILabel.TextChanged -= OnLabel;
        UILabel.TextChanged += OnLabel;
        UISprite.SpriteChanged -= OnSprite;
        UISprite.SpriteChanged += OnSprite;
        // the chat panel's prefab: its script with its text input, and a quick-chat button
        ChatPanel((GameObject)Resources.Load("pf_panel_chat"));
        Application.LoadLevel(scene);
        Tick();
    }

    static void OnLabel(UILabel label) => print("label " + Path(label) + " = " + label.text);

    static void OnSprite(UISprite sprite) => print("sprite " + Path(sprite) + " = " + sprite.spriteName);

    static string Path(Component c)
    {
        string path = c.name;
        for (Transform t = c.transform.parent; t != null; t = t.parent)
            path = t.name + "/" + path;
        return path;
    }

    // One frame (of deltaTime), then what the scripts threw in it.
    static void Tick(float deltaTime = Frame)
    {
        PlayerLoop.Tick(deltaTime);
        foreach (Exception e in PlayerLoop.Exceptions)
            print("! " + e);
        PlayerLoop.Exceptions.Clear();
    }

    // Blank objects name1..nameN under parent, as the scene's own would be.
    static GameObject[] Blanks(string name, int count, Transform parent)
    {
        GameObject[] blanks = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            blanks[i] = new GameObject(count == 1 ? name : name + (i + 1)) { isPlaceholder = true };
            blanks[i].transform.parent = parent;
        }
        return blanks;
    }

    static void Build(string scene, Type controller, int seats)
    {
        GameObject root = new GameObject(scene);
        GameObject[] seatViews = Blanks("Ghe", seats, root.transform);
        foreach (GameObject seat in seatViews)
        {
            seat.isPlaceholder = false;
            seat.AddComponent<playView>();
            // the seat's bet, its money label (Pot.goMoney) first: PockerVC reads that label as the bet's child 0
            Pot bet = seat.GetComponent<playView>().goMoneyBet.GetComponent<Pot>();
            bet.goPot.transform.parent = null;
            bet.goPot.transform.parent = bet.transform;
            // its invite button (goMoiChoi) opens the invitation list
            EventDelegate.Add(seat.GetComponent<playView>().goMoiChoi.GetComponent<UIButton>().onClick, seat.GetComponent<playView>().clickMoiChoi);
        }
        Component c = (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(controller).Invoke(root, null);
        controller.GetField("arrPlayerView")?.SetValue(c, seatViews);
        // the table's pots Pot1..Pot5 (LiengVC fills at most five) in potMoneyS
        controller.GetField("potMoneyS")?.SetValue(c, Blanks("Pot", 5, root.transform));
        // the result rows KetQua1..N (one a seat) in arrKetQuaView
        if (controller.GetField("arrKetQuaView") is FieldInfo rows)
            rows.SetValue(c, Blanks("KetQua", seats, root.transform));
        // Xóc Đĩa: the four coins Hat1..Hat4 on the plate in listHat; each betting floor's three labels before its chips
        if (c is Xocdia xocdia)
        {
            xocdia.listHat.AddRange(Blanks("Hat", 4, xocdia.goBatDia.transform));
            foreach (GameObject floor in new[] { xocdia.goChan, xocdia.goLe, xocdia.goPhu1, xocdia.goPhu2, xocdia.goPhu3, xocdia.goPhu4 })
                foreach (string label in new[] { "userTotal", "total", "name" })
                    Blanks(label, 1, floor.transform);
        }
        // the room list's four quick-play buttons Croom1..Croom4 (joinchild0..3) in goCroomArr
        if (c is SelectRoomVC roomList)
            roomList.goCroomArr = Blanks("Croom", 4, root.transform);
        // the lobby chat's grid sits in its scroll view (a panel); the game grid has a cell a game, its button
        // ("Phom/button") standing for that game
        if (c is SelectZoneVC lobby)
        {
            lobby.gridChatRoom.transform.parent = Blanks("scrollChat", 1, root.transform)[0].transform;
            foreach (string game in new[] { "TLMN_DemLa", "TLMN_MHB", "Xam", "Phom", "ChinesePoker", "ThreeCards", "Poker", "Lieng" })
                Blanks("button", 1, Blanks(game, 1, lobby.gridZonesGame.transform)[0].transform)[0].AddComponent<ButtonControllerVC>().btName = game;
        }
        if (c is VongQuayGiaiDenVC wheel)
            Wheel(wheel);
        // the friends screen's two tabs, whose buttons pass them to onClickListFriends / onClickListInvitedFriends
        if (c is Friends)
            foreach (string tab in new[] { "tabFriends", "tabRequests" })
                Blanks(tab, 1, root.transform);
        // the player's info panel: its five fields (name, birth year, id, phone, mail), the password panel's three
        if (c is TTCN info)
        {
            info.traf_viewEditInfor.GetChild(4);
            info.traf_viewChangePass.GetChild(2);
        }
        // the panels the scene carries, each with its own script; those that wait to be asked are hidden
        foreach (string hidden in new[] { "go_panelChangeBet", "go_askuser", "panel_askFriend", "pf_VongQuayGiaiDen" })
            Part(c, hidden)?.SetActive(false);
        if (!(c is Xocdia))   // Xóc Đĩa makes its chat panel from the prefab
            foreach (string chat in new[] { "goChat", "goChat222" })
                if (Part(c, chat) is GameObject panel)
                    ChatPanel(panel).name = "pf_panel_chat";
        if (Part(c, "go_panelChangeBet") is GameObject changeBet)
        {
            ChangeMucCuoc bet = changeBet.AddComponent<ChangeMucCuoc>();
            Slider(bet, "go_slider", "OnChangeMucCuoc");
        }
        if (Part(c, "panel_askFriend") is GameObject askFriend)
            askFriend.AddComponent<PopupScript>();
        if (Part(c, "gO_Help") is GameObject help)
        {
            help.AddComponent<Help>();
            foreach (string button in new[] { "bt_viber", "bt_whatapp", "bt_mail" })
                Blanks(button, 1, help.transform);
        }
        if (Part(c, "pf_VongQuayGiaiDen") is GameObject wheelPanel)
            Wheel(wheelPanel.AddComponent<VongQuayGiaiDenVC>());
        // the sliders run their handlers when moved
        Slider(c, "_goSliderBet", "sliderChange");
        Slider(c, "_goSliderMua", "sliderChangeMuaVao");
    }

    static GameObject Part(object owner, string field) => owner.GetType().GetField(field)?.GetValue(owner) as GameObject;

    // the lucky wheel's spin (its TweenRotation) ends in finishQuay, as the scene wires it
    static void Wheel(VongQuayGiaiDenVC wheel) =>
        EventDelegate.Add(wheel.go_banhxe.GetComponent<TweenRotation>().onFinished, wheel.finishQuay);

    static GameObject ChatPanel(GameObject panel)
    {
        panel.AddComponent<TapPannelChat>();
        Blanks("Nhanh lên!", 1, panel.transform)[0].AddComponent<ButtonChat>();   // named after what it says
        return panel;
    }

    static void Slider(object owner, string field, string handler)
    {
        if (Part(owner, field) is GameObject slider)
            EventDelegate.Add(slider.GetComponent<UISlider>().onChange, () => owner.GetType().GetMethod(handler).Invoke(owner, null));
    }

    // The scene's controller, or another component of that type in the scene or on the socket.
    public static T Get<T>() where T : Component => (T)Find(typeof(T).Name);

    static Component Find(string typeName)
    {
        foreach (GameObject root in new[] { GameObject.Find(Application.loadedLevelName), Socket.gameObject })
            if (root != null)
                foreach (Component c in root.transform.GetComponentsInChildren<Component>())
                    if (c.GetType().Name == typeName)
                        return c;
        throw new ArgumentException("no " + typeName + " in the scene");
    }

    public static GameObject Object(string name)
    {
        GameObject root = GameObject.Find(Application.loadedLevelName);
        foreach (Transform t in root.transform.GetComponentsInChildren<Transform>())
            if (t.name == name)
                return t.gameObject;
        return GameObject.Find(name);
    }

    public static void Handle(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#"))
            return;
        string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        string rest = words.Length > 1 ? line.Substring(words[0].Length).Trim() : "";
        try
        {
            switch (words[0])
            {
                case "plugin": Server.SendPluginMessage(words[1], words.Length > 2 ? ToEsObject(JsonDocument.Parse(words[2]).RootElement) : new EsObject()); break;
                case "join": Server.SendJoinRoom(new JoinRoomEvent { ZoneId = int.Parse(words[1]), RoomId = int.Parse(words[2]) }); break;
                case "leave": Server.SendLeaveRoom(new LeaveRoomEvent()); break;
                case "private": Server.SendPrivateMessage(words[1], words.Length > 2 ? words[2] : ""); break;
                case "public": Server.SendPublicMessage(words[1], words.Length > 2 ? words[2] : ""); break;
                case "click": Click(rest); break;
                case "tap": Object(words[1]).GetComponent<UIButton>().OnClick(); break;
                case "type": Object(words[1]).GetComponent<UIInput>().value = words.Length > 2 ? words[2] : ""; break;
                case "slide": Object(words[1]).GetComponent<UISlider>().value = Number(words[2]); break;
                case "card": Card(int.Parse(words[1])).OnClick(); break;
                case "drag": Drag(Card(int.Parse(words[1])), words.Length > 2 ? Card(int.Parse(words[2].Trim())) : null); break;
                case "load": Application.LoadLevel(words[1]); break;
                case "wait": Wait(Number(words[1])); break;
                default: print("? " + line); return;
            }
        }
        catch (Exception e)
        {
            print("! " + (e is TargetInvocationException ? e.InnerException : e));
        }
        Tick();
    }

    static float Number(string text) => float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);

    // Frame by frame, game time goes no faster than the clock (Loadding fills its bar on a System.Timers.Timer).
    static void Wait(float seconds)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        for (double passed = 0; seconds - passed > 1e-6; )
        {
            float step = (float)Math.Min(Frame, seconds - passed);
            Tick(step);
            passed += step;
            int ahead = (int)(passed * 1000 - clock.ElapsedMilliseconds);
            if (ahead > 0)
                Thread.Sleep(ahead);
        }
    }

    // My card with that index: one I can touch in my hand, not in a seat's view of the others' cards.
    static TUCard Card(int index)
    {
        foreach (TUCard card in GameObject.Find(Application.loadedLevelName).transform.GetComponentsInChildren<TUCard>())
            if (card.indexCard == index && !card.isDisTouch && card.GetComponentInParent<playView>() == null)
                return card;
        throw new ArgumentException("no card " + index + " in my hand");
    }

    // A drag as NGUI and the 2D physics deliver it: the drag starts, the card moves onto the other one and its
    // collider enters the other's, the drag ends, the two part. Onto no card: it is let go above the hand.
    static void Drag(TUCard card, TUCard onto)
    {
        TUCardSubContain contact = card.goSubContain.GetComponent<TUCardSubContain>();
        BoxCollider2D other = onto?.goSubContain.GetComponent<BoxCollider2D>();
        Send(card, "OnDragStart");
        card.transform.localPosition = onto?.transform.localPosition ?? card.transform.localPosition + new Vector3(0, 1000, 0);
        if (other != null)
            Send(contact, "OnTriggerEnter2D", other);
        Send(card, "OnDrag");
        Send(card, "OnDragEnd");
        if (other != null)
            Send(contact, "OnTriggerExit2D", other);
    }

    static void Send(Component target, string message, params object[] args) =>
        target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);

    static void Click(string text)
    {
        string[] words = text.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        int dot = words[0].LastIndexOf('.');
        Component target = Find(words[0].Substring(0, dot));
        string args = words.Length > 1 ? words[1] : "";
        UIButton.current = null;
        if (args.StartsWith("@"))
        {
            string[] parts = args.Split(' ', 2);
            GameObject button = Object(parts[0].Substring(1));
            UIButton.current = button.GetComponent<UIButton>() ?? button.AddComponent<UIButton>();
            args = parts.Length > 1 ? parts[1] : "";
        }
        JsonElement[] values = JsonDocument.Parse("[" + string.Join(",", args.Split(' ', StringSplitOptions.RemoveEmptyEntries)) + "]").RootElement.EnumerateArray().ToArray();
        MethodInfo method = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
            .First(m => m.Name == words[0].Substring(dot + 1) && m.GetParameters().Length == values.Length);
        object[] arguments = method.GetParameters().Select((p, i) => Argument(values[i], p.ParameterType)).ToArray();
        if (method.Invoke(target, arguments) is System.Collections.IEnumerator routine)
            ((MonoBehaviour)target).StartCoroutine(routine);
    }

    static object Argument(JsonElement value, Type type)
    {
        if (type == typeof(GameObject))
            return Object(value.GetString());
        return value.Deserialize(type);
    }

    // JSON -> EsObject: numbers are int (or "key:long"/"key:float"), strings, booleans, objects and their arrays.
    public static EsObject ToEsObject(JsonElement json)
    {
        EsObject o = new EsObject();
        foreach (JsonProperty p in json.EnumerateObject())
        {
            string[] key = p.Name.Split(':');
            string name = key[0], type = key.Length > 1 ? key[1] : null;
            JsonElement v = p.Value;
            JsonElement first = v.ValueKind == JsonValueKind.Array && v.GetArrayLength() > 0 ? v[0] : v;
            bool array = v.ValueKind == JsonValueKind.Array;
            IEnumerable<JsonElement> items = array ? v.EnumerateArray() : null;
            switch (first.ValueKind)
            {
                case JsonValueKind.String:
                    if (array) o.setStringArray(name, items.Select(e => e.GetString()).ToArray()); else o.setString(name, v.GetString());
                    break;
                case JsonValueKind.True:
                case JsonValueKind.False:
                    if (array) o.setBooleanArray(name, items.Select(e => e.GetBoolean()).ToArray()); else o.setBoolean(name, v.GetBoolean());
                    break;
                case JsonValueKind.Object:
                    if (array) o.setEsObjectArray(name, items.Select(ToEsObject).ToArray()); else o.setEsObject(name, ToEsObject(v));
                    break;
                default:
                    if (type == "long")
                        if (array) o.setLongArray(name, items.Select(e => e.GetInt64()).ToArray()); else o.setLong(name, v.GetInt64());
                    else if (type == "float")
                        if (array) o.setFloatArray(name, items.Select(e => e.GetSingle()).ToArray()); else o.setFloat(name, v.GetSingle());
                    else if (array) o.setIntegerArray(name, items.Select(e => e.GetInt32()).ToArray());
                    else o.setInteger(name, v.GetInt32());
                    break;
            }
        }
        return o;
    }
}
