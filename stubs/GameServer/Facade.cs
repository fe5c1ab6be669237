// Stand-in for the game's PHP server (https://app.example/php/API/Facade.php): every action the
// client sends, as a form POST with "action_id". The users (what they own, their mail and friends)
// are kept in users.json in the folder the server is given, written after each action and read at
// start (without a folder, in memory only). Each action answers in the shape CommunicateIF reads
// and applies the change it names, with no game rules beyond that: possessions added, removed or
// replaced, gold, CP and guts moved by the price the product or the client names, gacha draws from
// the master item list.
// Gold comes only from a store purchase, whose receipt is never verified here: the billing
// stand-in never pays, so BUY_GOLD always answers as a failed verification.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using Microsoft.AspNetCore.Http;

namespace GameServer
{
    public sealed class Facade
    {
        // Prices the client names but does not send: ConstDBValue.CHARACTER_EVOLUTE_CP (release of the
        // stage n + 1 character), the gender change (MyStatusScene), storage extensions (ShopManager),
        // the time extension (GameStreamMaster), the sale price per rarity (ItemListScene.SellItemMoney),
        // the evolution per rarity (MyStatusDefine.EVOLUTION_EXPEND_CP), the first review's reward (CommunicateIF.CreateFirstReviewDataResult).
        static readonly int[] ReleaseCp = { 10000, 30000, 50000, 100000 }, EvolutionCp = { 30000, 30000, 50000, 50000, 100000, 100000 };
        const int GenderCp = 10000, StorageGold = 10, ExtensionGold = 5, ExtensionSeconds = 10, SellCpPerRarity = 500, ReviewCp = 30000;

        static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public class User
        {
            public string user_id, user_name;
            public int user_level, user_area;
            public string user_introduce, user_invitation_id;
            public int user_invitation_count, user_chara_id, user_chara_gender, user_equip_id, user_equip_attribution,
                user_purchase_gold, user_present_gold, user_possess_cp, user_guts;
            public string user_last_use_guts;
            public int user_possession_limit, user_friend_limit, user_monthly_high_score, user_weekly_high_score, user_high_score,
                user_total_cp, user_total_play, user_max_cp, user_max_chain, user_max_national_ranking;
        }
        public class Item
        {
            public int item_possession_id;
            public string user_id;
            public int item_kind, item_id, item_state, item_level, item_exp, item_skill_level, item_skill_level_max, item_skill_exp;
        }
        public class Chara { public string user_id; public int chara_id, chara_state, chara_level, chara_exp; }
        public class Material { public string user_id; public int material_id, material_count, material_stage; }
        public class Fishing { public string user_id; public int fish_id, fishing_count; }
        public class Mail
        {
            public int mail_id;
            public string user_id, sender_user_id;
            public int mail_kind, mail_open_flg, mail_delete_flg;
            public string mail_title, mail_text, create_datetime;
        }
        public class Product { public int product_id, product_quantity, product_price, product_bonus_quantity, product_campaign_flg; }
        public class GoldProduct
        {
            public int product_id, store_kind_id;
            public string product_name;
            public int product_quantity, product_price, product_bonus_quantity, product_campaign_flg;
        }
        public class ItemProduct { public int product_id, product_price, product_item_kind_id, product_item_id, product_bonus_quantity, product_campaign_flg; }
        public class Gacha
        {
            public int gacha_id, gacha_kind_id, gacha_spent_cp;
            public string gacha_event_name;
            public int gacha_prize_kind_id, gacha_prize_attribution, gacha_available_flg, gacha_probability_a, gacha_probability_s, gacha_probability_ss;
        }

        sealed class Player
        {
            public User u;
            public List<Item> items = new List<Item>();
            public List<Chara> charas = new List<Chara>();
            public List<Material> materials = new List<Material>();
            public List<Fishing> fishing = new List<Fishing>();
            public HashSet<string> friends = new HashSet<string>(), sent = new HashSet<string>(), received = new HashSet<string>();
            public List<string> payloads = new List<string>();
            public bool reviewed;
        }
        sealed record Saved(Dictionary<string, Player> players, List<Mail> mails, int nextPossessionId, int nextMailId);
        sealed record MasterItem(int Id, int Kind, int Attribution, int Rarity);

        // The shop and gacha lists (prices in gold, gacha costs in CP; a ten-draw costs 8 single draws, GachaScene).
        static readonly Product[] CpShop = {
            new Product { product_id = 1, product_quantity = 10000, product_price = 10 },
            new Product { product_id = 2, product_quantity = 50000, product_price = 45, product_bonus_quantity = 5000, product_campaign_flg = 1 } };
        static readonly Product[] GutsShop = {
            new Product { product_id = 1, product_quantity = 1, product_price = 2 },
            new Product { product_id = 2, product_quantity = 5, product_price = 9, product_bonus_quantity = 1 } };
        static readonly ItemProduct[] ItemShop = {
            new ItemProduct { product_id = 1, product_price = 3, product_item_kind_id = 0, product_item_id = 0 },
            new ItemProduct { product_id = 2, product_price = 3, product_item_kind_id = 0, product_item_id = 5 } };
        static readonly GoldProduct[] GoldShop = {
            new GoldProduct { product_id = 1, store_kind_id = 1, product_name = "gold_10", product_quantity = 10, product_price = 120 },
            new GoldProduct { product_id = 2, store_kind_id = 1, product_name = "gold_50", product_quantity = 50, product_price = 600, product_bonus_quantity = 5 } };
        static readonly Gacha[] Gachas = {
            new Gacha { gacha_id = 1, gacha_kind_id = 0, gacha_spent_cp = 0, gacha_event_name = "ログインガチャ", gacha_prize_kind_id = -1, gacha_prize_attribution = -1, gacha_probability_a = 90, gacha_probability_s = 9, gacha_probability_ss = 1 },
            new Gacha { gacha_id = 2, gacha_kind_id = 1, gacha_spent_cp = 10000, gacha_event_name = "ノーマルガチャ", gacha_prize_kind_id = -1, gacha_prize_attribution = -1, gacha_probability_a = 80, gacha_probability_s = 15, gacha_probability_ss = 5 },
            new Gacha { gacha_id = 3, gacha_kind_id = 2, gacha_spent_cp = 30000, gacha_event_name = "ロッドガチャ", gacha_prize_kind_id = 0, gacha_prize_attribution = -1, gacha_probability_a = 60, gacha_probability_s = 30, gacha_probability_ss = 10 } };

        readonly object gate = new object();
        readonly Random random = new Random();
        readonly Dictionary<string, Player> players = new Dictionary<string, Player>();
        readonly List<Mail> mails = new List<Mail>();
        readonly List<MasterItem> masterItems;
        readonly List<int> masterCharas;
        readonly List<(int Id, int Attribution, int Stage)> masterMaterials;
        int nextPossessionId = 1, nextMailId = 1;
        readonly string file;

        /// <summary>Reads the item, character and material masters the content server hands out, and the users kept in dataDir, if any.</summary>
        public Facade(string contentDir, string dataDir = null)
        {
            JsonElement[] Rows(string name) => JsonDocument.Parse(File.ReadAllText(Path.Combine(contentDir, "DownloadFile", "Master", name)))
                .RootElement.EnumerateArray().ToArray();
            int Get(JsonElement e, string key) => e.GetProperty(key).GetInt32();
            masterItems = Rows("ItemData.txt").Select(e => new MasterItem(Get(e, "item_id"), Get(e, "item_kind_id"), Get(e, "item_attribution"), Get(e, "item_rarity"))).ToList();
            masterCharas = Rows("MstCharacter.txt").Select(e => Get(e, "chara_id")).ToList();
            masterMaterials = Rows("MstMaterial.txt").Select(e => (Get(e, "material_id"), Get(e, "material_attribution"), Get(e, "material_stage"))).ToList();
            file = dataDir == null ? null : Path.Combine(dataDir, "users.json");
            if (file == null || !File.Exists(file)) return;
            var saved = JsonSerializer.Deserialize<Saved>(File.ReadAllText(file), Options);
            (players, mails, nextPossessionId, nextMailId) = (saved.players, saved.mails, saved.nextPossessionId, saved.nextMailId);
        }

        /// <summary>Answers the action; the users are then written to the data folder, if any.</summary>
        public string Handle(IFormCollection form)
        {
            string reply = Act(form);
            lock (gate)
                if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(new Saved(players, mails, nextPossessionId, nextMailId), Options));
            return reply;
        }

        string Act(IFormCollection form)
        {
            string S(string key) => form[key].ToString();
            int I(string key) => int.TryParse(form[key], out int v) ? v : 0;
            lock (gate)
            {
                Player me = Find(S("user_id"));
                User u = me?.u;
                int action = I("action_id");
                switch (action)
                {
                    case 1: // ADD_USER_DATA
                        return Ok(UserData(NewPlayer(S("user_name"), I("user_area"), I("user_chara_gender"))));
                    case 2: // GET_USER_DATA
                        if (me == null) return Fail();
                        Refill(u);
                        return Ok(UserData(me));
                    case 5: // CHANGE_USER_CHARA
                    {
                        Chara chara = me?.charas.Find(c => c.chara_id == I("user_chara_id"));
                        if (chara == null) return Fail();
                        u.user_chara_id = chara.chara_id;
                        u.user_level = chara.chara_level;
                        return Ok(new { u.user_chara_id, u.user_level });
                    }
                    case 6: // CHANGE_USER_GENDER
                        if (me == null) return Fail();
                        if (u.user_possess_cp < GenderCp) return Fail(new[] { u });
                        u.user_possess_cp -= GenderCp;
                        u.user_chara_gender = I("user_chara_gender");
                        return Ok(new[] { u });
                    case 9: // BUY_ITEM_STRAGE
                    case 10: // BUY_FRIEND_STRAGE
                    {
                        if (me == null) return Fail();
                        bool paid = SpendGold(u, StorageGold);
                        if (paid && action == 9) u.user_possession_limit += 10;
                        if (paid && action == 10) u.user_friend_limit += 5;
                        object ret = action == 9
                            ? new { u.user_purchase_gold, u.user_present_gold, u.user_possession_limit }
                            : new { u.user_purchase_gold, u.user_present_gold, u.user_friend_limit };
                        return paid ? Ok(ret) : Fail(ret);
                    }
                    case 51: case 52: case 53: case 54: case 55: case 56:
                        return Friends(action, Find(S("user_1_id")), Find(S("user_2_id")));
                    case 102: // ENFORCE_ITEM: the client computes the new level and exp; the listed possessions are used up
                    {
                        Item item = me?.items.Find(i => i.item_possession_id == I("item_possession_id"));
                        if (item == null) return Fail();
                        if (u.user_possess_cp < I("expend_cp")) return Fail(new { u.user_possess_cp, result = me.items });
                        var used = Ids(S("item_enforce_material"), ',');
                        me.items.RemoveAll(i => i != item && used.Contains(i.item_possession_id));
                        item.item_level = I("item_level");
                        item.item_exp = I("item_exp");
                        u.user_possess_cp -= I("expend_cp");
                        return Ok(new { u.user_possess_cp, result = me.items });
                    }
                    case 103: // EVOLUTE_ITEM: the item becomes item_evolution_id (listed last), its twin, the materials and the rarity's CP are used up
                    {
                        Item item = me?.items.Find(i => i.item_possession_id == I("item_possession_id"));
                        if (item == null) return Fail();
                        int cost = EvolutionCp[masterItems.Find(m => m.Id == item.item_id && m.Kind == item.item_kind).Rarity];
                        // Refused without data: the client reads any item_data as the evolution done (ItemListScene.SelectGetCom).
                        if (u.user_possess_cp < cost || !TakeMaterials(me, S("item_enforce_material")))
                            return Fail();
                        me.items.RemoveAll(i => i != item && i.item_possession_id == I("item_same_possession_id"));
                        me.items.Remove(item);
                        me.items.Add(item);
                        item.item_id = I("item_evolution_id");
                        item.item_level = 1;
                        item.item_exp = 0;
                        u.user_possess_cp -= cost;
                        return Ok(new { u.user_possess_cp, item_data = me.items, material_data = me.materials });
                    }
                    case 104: // SELL_ITEM
                    {
                        Item item = me?.items.Find(i => i.item_possession_id == I("item_possession_id"));
                        if (item == null) return me == null ? Fail() : Fail(new { u.user_possess_cp, MstItemPossession = me.items });
                        me.items.Remove(item);
                        u.user_possess_cp += SellCpPerRarity * (I("item_rarity") + 1);
                        return Ok(new { u.user_possess_cp, MstItemPossession = me.items });
                    }
                    case 105: // CHANGE_ITEM: "old_new" pairs, -1 for none
                        if (me == null) return Fail();
                        foreach (string pair in S("change_item_data").Split(',', StringSplitOptions.RemoveEmptyEntries))
                        {
                            var ids = Ids(pair, '_');
                            if (ids.Count != 2) continue;
                            Item off = me.items.Find(i => i.item_possession_id == ids[0]), on = me.items.Find(i => i.item_possession_id == ids[1]);
                            if (off != null) off.item_state = 1;
                            if (on != null) on.item_state = 2;
                        }
                        u.user_equip_attribution = I("user_equip_attribution");
                        u.user_equip_id = I("user_equip_id");
                        return Ok(new { itemPossessionList = me.items, user_attribution = u.user_equip_attribution });
                    case 106: // UPDATE_USER_ATTRIBUTION
                        if (me == null) return Fail();
                        u.user_equip_attribution = I("user_equip_attribution");
                        u.user_equip_id = I("user_equip_id");
                        return Ok(new { u.user_equip_id, u.user_equip_attribution });
                    case 3: // UPDATE_USER_INTRODUCE: mapped whole onto SAddIntroduceData
                        if (me != null) u.user_introduce = S("user_introduce");
                        return Json(new { result = me != null, err_code = "", mente_end_time = "", retData = new { result = me != null } });
                    case 200: case 201: case 202: case 203: case 204: case 205:
                        return Ranking(action, me);
                    case 300: // GAME_EXTENSION
                    {
                        if (me == null) return Fail();
                        bool paid = SpendGold(u, ExtensionGold);
                        var ret = new { extension_time = paid ? ExtensionSeconds : 0, u.user_present_gold, u.user_purchase_gold };
                        return paid ? Ok(ret) : Fail(ret);
                    }
                    case 301: // GAME_START: one guts and the CP of the chosen items
                    {
                        if (me == null) return Fail();
                        Refill(u);
                        bool ok = u.user_guts >= 1 && u.user_possess_cp >= I("consumed_cp");
                        if (ok)
                        {
                            u.user_guts--;
                            u.user_possess_cp -= I("consumed_cp");
                            u.user_last_use_guts = Now();
                        }
                        var ret = new { u.user_guts, u.user_possess_cp, u.user_last_use_guts };
                        return ok ? Ok(ret) : Fail(ret);
                    }
                    case 302: return me == null ? Fail() : GameEnd(me, I, S);
                    case 351: return Ok(new { CPShopList = CpShop });
                    case 352: return Ok(new { GoldShopList = GoldShop });
                    case 353: return Ok(new { ItemShopList = ItemShop });
                    case 354: return Ok(new { GutsShopList = GutsShop });
                    case 355: // BUY_CP
                    case 358: // BUY_GUTS
                    {
                        if (me == null) return Fail();
                        Product product = Array.Find(action == 355 ? CpShop : GutsShop, p => p.product_id == I("product_id"));
                        bool paid = product != null && SpendGold(u, product.product_price);
                        int amount = paid ? product.product_quantity + product.product_bonus_quantity : 0;
                        if (action == 355) u.user_possess_cp += amount; else u.user_guts += amount;
                        object ret = action == 355
                            ? new { buy_cp = amount, u.user_purchase_gold, u.user_present_gold, u.user_possess_cp }
                            : new { buy_guts = amount, u.user_purchase_gold, u.user_present_gold, u.user_guts };
                        return paid ? Ok(ret) : Fail(ret);
                    }
                    case 356: // BUY_GOLD: the receipt cannot be verified (no store), so nothing is paid
                    case 359: // BUY_TEST_GOLD: likewise
                        return me == null ? Fail() : Fail(new { u.user_purchase_gold, u.user_present_gold, buy_gold = 0 });
                    case 357: // BUY_ITEM: a material
                    {
                        if (me == null) return Fail();
                        ItemProduct product = Array.Find(ItemShop, p => p.product_id == I("product_id"));
                        bool paid = product != null && SpendGold(u, product.product_price);
                        if (paid) AddMaterial(me, product.product_item_id, 1 + product.product_bonus_quantity);
                        var ret = new { product_id = I("product_id"), u.user_purchase_gold, u.user_present_gold, possession_item_list = me.materials };
                        return paid ? Ok(ret) : Fail(ret);
                    }
                    case 360: // SET_PAYLOAD
                        if (me == null) return Fail();
                        me.payloads.Add(S("payload_id"));
                        return Ok(new { payload_id = S("payload_id") });
                    case 400: // SEND_MAIL (open) and DELETE_MAIL: mapped whole onto SSendMailData
                    case 401:
                    {
                        Mail mail = mails.Find(m => m.mail_id == I("mail_id") && m.user_id == S("user_id"));
                        if (mail != null && action == 400) mail.mail_open_flg = 1;
                        if (mail != null && action == 401) mail.mail_delete_flg = 1;
                        return Json(new { retData = new { mail_id = mail?.mail_id ?? 0 } });
                    }
                    case 402: // SEND_MAIL_GUTS: one guts to a friend, as a mail
                    {
                        Player sender = Find(S("sender_user_id"));
                        if (me == null || sender == null) return Fail(false);
                        mails.Add(new Mail
                        {
                            mail_id = nextMailId++, user_id = u.user_id, sender_user_id = sender.u.user_id, mail_kind = 1,
                            mail_title = "ガッツが届きました", mail_text = sender.u.user_name + "さんからガッツが届きました", create_datetime = Now()
                        });
                        return Ok(true);
                    }
                    case 403: // RECEIVE_SINGLE_GUTS
                    case 404: // RECEIVE_ALL_GUTS
                        if (me == null) return Fail();
                        foreach (Mail mail in Mails(me).Where(m => action == 404 || m.mail_id == I("mail_id")))
                        {
                            mail.mail_open_flg = mail.mail_delete_flg = 1;
                            u.user_guts++;
                        }
                        return Ok(new { playerInfo = u, mailList = Mails(me) });
                    case 600: // FIRST_REVIEW: the reward once per user
                        if (me == null) return Fail();
                        if (!me.reviewed) u.user_possess_cp += ReviewCp;
                        me.reviewed = true;
                        return Ok(new { u.user_possess_cp });
                    case 1000: return Ok(new { GachaEventList = Gachas });
                    case 1005: // DRAW_GACHA_FIRST: one item of each kind in the user's attribution, equipped, listed first
                    {
                        if (me == null) return Fail();
                        var drawn = new List<Item>();
                        for (int kind = 0; kind < 5; kind++)
                        {
                            var pool = masterItems.Where(m => m.Kind == kind && m.Attribution == u.user_equip_attribution).ToList();
                            if (pool.Count == 0) continue;
                            me.items.ForEach(i => { if (i.item_kind == kind && i.item_state == 2) i.item_state = 1; });
                            drawn.Add(NewItem(me, pool[random.Next(pool.Count)], 2));
                        }
                        me.items.InsertRange(0, drawn);
                        u.user_equip_id = drawn.Find(i => i.item_kind == 0)?.item_id ?? u.user_equip_id;
                        int Drawn(int n) => n < drawn.Count ? drawn[n].item_id : 0;
                        return Ok(new { drawId_0 = Drawn(0), drawId_1 = Drawn(1), drawId_2 = Drawn(2), drawId_3 = Drawn(3), drawId_4 = Drawn(4), itemPossessionList = me.items });
                    }
                    case 1006: // GET_GACHA_RESULT: gacha_num 0 draws one, 1 draws ten
                    {
                        Gacha gacha = Array.Find(Gachas, g => g.gacha_id == I("gacha_id"));
                        if (me == null || gacha == null) return Fail();
                        int count = I("gacha_num") == 1 ? 10 : 1;
                        int cost = gacha.gacha_spent_cp * (count == 10 ? 8 : 1);
                        var pool = masterItems.Where(m => (gacha.gacha_prize_kind_id < 0 || m.Kind == gacha.gacha_prize_kind_id)
                            && (gacha.gacha_prize_attribution < 0 || m.Attribution == gacha.gacha_prize_attribution)).ToList();
                        if (u.user_possess_cp < cost || pool.Count == 0) return Fail(new { u.user_possess_cp, item_possess_list = me.items });
                        u.user_possess_cp -= cost;
                        for (int n = 0; n < count; n++) me.items.Add(NewItem(me, pool[random.Next(pool.Count)], 1));
                        return Ok(new { u.user_possess_cp, item_possess_list = me.items });
                    }
                    case 700: // RELEASE_CHARA: the character of chara_stage, for the materials listed and the stage's CP
                    {
                        if (me == null) return Fail();
                        int cost = ReleaseCp[Math.Clamp(I("chara_stage"), 1, ReleaseCp.Length) - 1];
                        bool owned = me.charas.Exists(c => c.chara_id == I("user_chara_id"));
                        bool ok = !owned && masterCharas.Contains(I("user_chara_id")) && u.user_possess_cp >= cost && TakeMaterials(me, S("evolution_material_info"));
                        if (ok)
                        {
                            u.user_possess_cp -= cost;
                            me.charas.Add(NewChara(me, I("user_chara_id")));
                        }
                        var ret = new { u.user_chara_id, u.user_possess_cp, chara_list = me.charas, material_list = me.materials };
                        return ok ? Ok(ret) : Fail(ret);
                    }
                    case 10000: // DEBUG_GETALLITEM: one of every item, every character, ten of every material
                        if (me == null) return Fail();
                        foreach (MasterItem m in masterItems) me.items.Add(NewItem(me, m, 1));
                        foreach (int id in masterCharas.Where(id => !me.charas.Exists(c => c.chara_id == id))) me.charas.Add(NewChara(me, id));
                        foreach (var m in masterMaterials) AddMaterial(me, m.Id, 10);
                        return Ok(new { item_list = me.items, chara_list = me.charas, material_list = me.materials, user_infomation = u });
                    default: // GAME_FISH_SELECT (503) and anything else: not served
                        return Fail();
                }
            }
        }

        Player NewPlayer(string name, int area, int gender)
        {
            string id;
            do id = random.Next(100000000, 1000000000).ToString(CultureInfo.InvariantCulture); while (players.ContainsKey(id));
            var p = new Player
            {
                u = new User
                {
                    user_id = id, user_name = name, user_level = 1, user_area = area, user_introduce = "", user_invitation_id = id,
                    user_chara_id = masterCharas[0], user_chara_gender = gender, user_present_gold = 50, user_possess_cp = 30000,
                    user_guts = 5, user_possession_limit = 50, user_friend_limit = 20
                }
            };
            p.charas.Add(NewChara(p, masterCharas[0]));
            players[id] = p;
            return p;
        }

        /// <summary>The guts come back one every 10 minutes from user_last_use_guts, up to 5, as the header counts them (SetUserInfo.SetGuts).</summary>
        static void Refill(User u)
        {
            if (u.user_guts >= 5 || !DateTime.TryParse(u.user_last_use_guts, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime used)) return;
            int back = (int)((DateTime.Now - used).TotalMinutes / 10);
            u.user_guts = Math.Min(5, u.user_guts + back);
            u.user_last_use_guts = Stamp(used.AddMinutes(10 * back));
        }

        string Friends(int action, Player one, Player two)
        {
            // Who "me" is: REQUEST, DENY, BREACH, CANCEL send me first; PERMIT sends the requester first.
            Player me = action == 52 ? two : one, other = action == 52 ? one : two;
            if (action == 56) // SEARCH_FRIEND: the user found, if any
                return Ok(new { friend_list = one == null ? new List<User>() : new List<User> { one.u }, friend_request_list = new List<User>(), friend_approval_wating_list = new List<User>() });
            if (me == null) return Fail();
            bool ok = other != null && other != me;
            if (ok)
            {
                string a = me.u.user_id, b = other.u.user_id;
                switch (action)
                {
                    case 51: // REQUEST_FRIEND
                        ok = !me.friends.Contains(b);
                        if (ok) { me.sent.Add(b); other.received.Add(a); }
                        break;
                    case 52: // PERMIT_FRIEND
                        ok = me.received.Remove(b) && other.sent.Remove(a);
                        if (ok) { me.friends.Add(b); other.friends.Add(a); }
                        break;
                    case 53: ok = me.received.Remove(b) & other.sent.Remove(a); break; // DENY_FRIEND
                    case 54: ok = me.friends.Remove(b) & other.friends.Remove(a); break; // BREACH_FRIEND
                    case 55: ok = me.sent.Remove(b) & other.received.Remove(a); break; // CANCEL_REQUEST_FRIEND
                }
            }
            var ret = new { friend_list = Users(me.friends), friend_request_list = Users(me.sent), friend_approval_wating_list = Users(me.received) };
            return ok ? Ok(ret) : Fail(ret);
        }

        string Ranking(int action, Player me)
        {
            bool monthly = action % 2 == 0;
            var all = players.Values.Select(p => p.u)
                .OrderByDescending(x => monthly ? x.user_monthly_high_score : x.user_weekly_high_score).ThenBy(x => x.user_id).ToList();
            if (action <= 201) return Ok(all.Take(100));
            if (me == null) return Fail(new object[0]);
            if (action >= 204) return Ok(all.Where(x => x == me.u || me.friends.Contains(x.user_id)));
            // GET_M/WURANKING: the rows around the user, each with its own rank.
            int at = all.IndexOf(me.u), from = Math.Max(0, at - 5);
            return Ok(all.Skip(from).Take(11).Select((x, n) =>
            {
                var row = JsonSerializer.SerializeToNode(x, Options);
                row["rank"] = from + n + 1;
                return row;
            }));
        }

        string GameEnd(Player me, Func<string, int> I, Func<string, string> S)
        {
            User u = me.u;
            int score = I("get_score"), cp = I("get_cp");
            u.user_possess_cp += cp;
            u.user_total_cp += cp;
            u.user_max_cp = Math.Max(u.user_max_cp, cp);
            u.user_total_play++;
            u.user_high_score = Math.Max(u.user_high_score, score);
            u.user_monthly_high_score = Math.Max(u.user_monthly_high_score, score);
            u.user_weekly_high_score = Math.Max(u.user_weekly_high_score, score);
            u.user_max_chain = Math.Max(u.user_max_chain, I("user_chain"));
            Chara chara = me.charas.Find(c => c.chara_id == I("chara_id"));
            if (chara != null)
            {
                chara.chara_level = I("chara_level");
                chara.chara_exp = I("chara_exp");
                if (chara.chara_id == u.user_chara_id) u.user_level = chara.chara_level;
            }
            Item rod = me.items.Find(i => i.item_possession_id == I("item_possession_id"));
            if (rod != null)
            {
                rod.item_skill_level = I("skill_level");
                rod.item_skill_exp = I("skill_exp");
            }
            foreach (string entry in S("fish_del_info").Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                var pair = Ids(entry, '-');
                if (pair.Count != 2 || pair[1] <= 0) continue;
                Fishing row = me.fishing.Find(f => f.fish_id == pair[0]);
                if (row == null) me.fishing.Add(row = new Fishing { user_id = u.user_id, fish_id = pair[0] });
                row.fishing_count += pair[1];
            }
            // A rare fish caught (rare_delete_flag = its attribution) brings that attribution's scale.
            object reward = new { };
            int scale = masterMaterials.FindIndex(m => m.Attribution == I("rare_delete_flag") && m.Stage == 0);
            if (I("rare_delete_flag") >= 0 && scale >= 0)
            {
                AddMaterial(me, masterMaterials[scale].Id, 1);
                reward = new { material_id = (int?)masterMaterials[scale].Id, item_id = (int?)null, item_kind_id = (int?)null, get_cp = (int?)null };
            }
            return Ok(new { user_Data = u, item_list = me.items, material_list = me.materials, chara_list = me.charas, fish_list = me.fishing, get_item = reward });
        }

        object UserData(Player p) => new
        {
            user_info = p.u, chara_list = p.charas, friend_list = Users(p.friends), friend_request_list = Users(p.sent),
            friend_approval_wating_list = Users(p.received), mail_list = Mails(p), item_list = p.items, material_list = p.materials, fishing_list = p.fishing
        };

        Item NewItem(Player p, MasterItem m, int state) => new Item
        {
            item_possession_id = nextPossessionId++, user_id = p.u.user_id, item_kind = m.Kind, item_id = m.Id, item_state = state,
            item_level = 1, item_skill_level = 1, item_skill_level_max = 5
        };

        static Chara NewChara(Player p, int id) => new Chara { user_id = p.u.user_id, chara_id = id, chara_state = 1, chara_level = 1 };

        void AddMaterial(Player p, int id, int count)
        {
            Material row = p.materials.Find(m => m.material_id == id);
            if (row == null)
                p.materials.Add(row = new Material { user_id = p.u.user_id, material_id = id, material_stage = masterMaterials.Find(m => m.Id == id).Stage });
            row.material_count += count;
        }

        /// <summary>"id-count,id-count": all or nothing.</summary>
        static bool TakeMaterials(Player p, string info)
        {
            var need = info.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(e => Ids(e, '-')).Where(e => e.Count == 2).ToList();
            if (!need.All(n => p.materials.Exists(m => m.material_id == n[0] && m.material_count >= n[1]))) return false;
            foreach (var n in need) p.materials.Find(m => m.material_id == n[0]).material_count -= n[1];
            return true;
        }

        /// <summary>Present gold goes first, then purchased gold.</summary>
        static bool SpendGold(User u, int gold)
        {
            if (u.user_present_gold + u.user_purchase_gold < gold) return false;
            int fromPresent = Math.Min(u.user_present_gold, gold);
            u.user_present_gold -= fromPresent;
            u.user_purchase_gold -= gold - fromPresent;
            return true;
        }

        Player Find(string id) => id != null && players.TryGetValue(id, out var p) ? p : null;
        List<User> Users(IEnumerable<string> ids) => ids.Select(Find).Where(p => p != null).Select(p => p.u).ToList();
        List<Mail> Mails(Player p) => mails.Where(m => m.user_id == p.u.user_id && m.mail_delete_flg == 0).ToList();
        static List<int> Ids(string text, char separator) =>
            text.Split(separator).Select(t => int.TryParse(t, out int v) ? v : int.MinValue).Where(v => v != int.MinValue).ToList();
        static string Now() => Stamp(DateTime.Now);
        static string Stamp(DateTime time) => time.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

        static string Ok(object retData) => Json(new { result = true, errCode = "", retData });
        static string Fail(object retData = null) => Json(new { result = false, errCode = "EC001", retData });
        static string Json(object value) => JsonSerializer.Serialize(value, Options);
    }
}
