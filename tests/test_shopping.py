import hashlib, html, os, re, sqlite3, urllib.parse

from conftest import Browser
from test_accounts import register

BAG = "/yong_hu/gou_wu_dai/"


def meta_url(page):
    return html.unescape(re.search(r"URL=([^'\"]+)'", page).group(1))  # as a browser reads the attribute


def generate_product_pages(browser):
    browser.admin_login()
    page = browser.get("/admin/shang_pin/sp_jin_tai/?xing_wei=qi_dong_sheng_cheng&xin_xi_id=1")
    while "静态生成完毕" not in page:
        assert "正在生成" in page
        page = browser.get(meta_url(page))
    browser.get("/admin/deng_lu.aspx?xing_wei=tui_chu")


def add_to_bag(browser, product_page, quantity):
    page = browser.get(product_page)
    fields = dict(re.findall(r'<input type="hidden" name="(\w+)" value="([^"]*)">', page))
    fields.update(chi_ma_id="1", zong_shu=str(quantity))
    method, action = re.search(r'<form method="(\w+)" action="([^"]+)"', page).groups()
    return browser.get(action + "?" + urllib.parse.urlencode(fields)) if method == "get" else browser.post(action, fields)


def bag_rows(page):
    return re.findall(r'name="shu_liang(\d+)" value="(\d+)".*?name="sp_id\1" id="sp_id\1" type=hidden  value="(\d+)"', page)


def notify(browser, order_id, amount, key="test"):
    sign = hashlib.md5((order_id + "20" + amount + "CNY" + key).encode()).hexdigest().upper()
    return browser.post("/yong_hu/zhi_fu/zhi_xing/wyzx/xgmm.aspx", {
        "v_oid": order_id, "v_pstatus": "20", "v_pstring": "支付完成", "v_pmode": "工商银行", "v_md5str": sign,
        "v_amount": amount, "v_moneytype": "CNY", "remark1": "", "remark2": ""})


def test_shopping_bag_order_payment_and_my_orders(site, browser):
    generate_product_pages(browser)
    browser.login()
    product = browser.get("/sp/2026/12/1.html")
    assert "保湿面霜" in product and "3.5折" in product
    assert "合计 ￥140" in add_to_bag(browser, "/sp/2026/12/1.html", 2)
    assert "合计 ￥228" in add_to_bag(browser, "/sp/2026/12/2.html", 1)

    bag = browser.get(BAG)
    assert "共 2 件商品，合计 ￥228" in bag and "为您节省 ￥272" in bag
    (n1, q1, row1), (n2, q2, row2) = bag_rows(bag)  # newest first: the lipstick, then the cream
    assert "修改成功" in browser.post(BAG, {"xing_wei": "xiu_gai_shu_liang", "yi_ye_zhong_di_ji_tiao": n2,
                                           "shu_liang" + n2: "3", "sp_id" + n2: row2})
    assert "合计 ￥298" in browser.get(BAG)
    assert "成功将一件商品放回购物架" in browser.get(BAG + "?xing_wei=shang_chu&gou_wu_dai_id=" + row1)
    assert "共 1 件商品，合计 ￥210" in browser.get(BAG)

    check = "/yong_hu/gou_wu_dai/que_ren_ding_dan/que_ren_fu_kuan/"
    pay_page = meta_url(browser.get("/yong_hu/gou_wu_dai/que_ren_ding_dan/"))
    order_id = re.search(r"dian_dan_id=(\d+)", pay_page).group(1)
    assert "/yong_hu/zhi_fu/zhi_xing/wyzx/" in pay_page and "dian_dan_jin_e=210&" in pay_page
    assert "网上银行支付" in browser.get(pay_page)
    assert "共 0 件商品" in browser.get(BAG)
    assert "还没有完成支付" in browser.get(check + "?xing_wei=jian_ce")
    assert notify(browser, order_id, "210", key="wrong").strip() == "error"
    assert "还没有完成支付" in browser.get(check + "?xing_wei=jian_ce")
    assert notify(browser, order_id, "210").strip() == "ok"
    paid = browser.get(check + "?xing_wei=jian_ce")
    assert "完成了付款" in paid and "cheng_gong_ti_jiao" in paid
    assert "您本次购物 合计：￥210" in browser.get("/yong_hu/gou_wu_dai/cheng_gong_ti_jiao/")
    assert "购物袋中无商品" in browser.get("/yong_hu/gou_wu_dai/que_ren_ding_dan/")  # the empty bag makes no order to pay again

    orders = browser.get("/yong_hu/wo_de_din_dan/din_dan_guan_li/")
    assert "ding_dan_id=" + order_id in orders
    assert "总金额（含运费）：￥210" in browser.get("/yong_hu/wo_de_din_dan/din_dan_xiang_qing/?ding_dan_id=" + order_id)
    assert "已支付" in browser.get("/yong_hu/wo_de_din_dan/din_dan_zhuang_tai/?ding_dan_id=" + order_id)

    # an unpaid order goes back into the bag; a paid one is deleted
    add_to_bag(browser, "/sp/2026/12/3.html", 1)
    unpaid = re.search(r"dian_dan_id=(\d+)", meta_url(browser.get("/yong_hu/gou_wu_dai/que_ren_ding_dan/"))).group(1)
    assert "未支付定单" in browser.get("/yong_hu/wo_de_din_dan/din_dan_guan_li/")
    assert "商品成功放回购物袋" in browser.get("?xing_wei=fang_ru_gou_wu_che&ding_dan_id=" + unpaid)
    assert "美白精华" in browser.get(BAG)
    assert "删除成功" in browser.get("/yong_hu/wo_de_din_dan/din_dan_guan_li/?xing_wei=shang_chu&ding_dan_id=" + order_id)
    assert "ding_dan_id=" + order_id not in browser.get("/yong_hu/wo_de_din_dan/din_dan_guan_li/")


def test_add_to_bag_and_payment_check_show_their_login_box(browser):
    browser.get("/yong_hu/tui_chu.aspx")
    box = browser.get("/yong_hu/gou_wu_dai/fang_ru_gou_wu_dai/")
    assert "请先登录再放入购物袋" in box
    assert "恭喜登录成功" in browser.post("?xing_wei=ti_jiao", {"yong_hu_ming": "zhangsan", "mi_ma": "123456", "yan_zheng_ma": browser.captcha()})
    browser.get("/yong_hu/tui_chu.aspx")
    assert "请先登录" in browser.get("/yong_hu/gou_wu_dai/que_ren_ding_dan/")
    assert "请先登录" in browser.get("/yong_hu/gou_wu_dai/que_ren_ding_dan/que_ren_fu_kuan/")
    assert "验证码输入错误" in browser.post("?xing_wei=ti_jiao", {"yong_hu_ming": "zhangsan", "mi_ma": "123456", "yan_zheng_ma": "x"})
    assert "恭喜登录成功" in browser.post("?xing_wei=ti_jiao", {"yong_hu_ming": "zhangsan", "mi_ma": "123456", "yan_zheng_ma": browser.captcha()})
    assert "我已付款，检测" in browser.get("/yong_hu/gou_wu_dai/que_ren_ding_dan/que_ren_fu_kuan/")


def test_a_new_visitor_sees_the_bag_then_adds_the_chosen_product_after_logging_in(site, browser):
    generate_product_pages(browser)
    browser.get("/yong_hu/tui_chu.aspx")
    os.remove(os.path.join(site.root, "ip对用户名.txt"))  # nobody has logged in from this address yet
    assert "您还没有登录" in browser.get(BAG)
    assert "请先登录再放入购物袋" in add_to_bag(browser, "/sp/2026/12/2.html", 3)
    done = browser.post("?xing_wei=ti_jiao", {"yong_hu_ming": "zhangsan", "mi_ma": "123456", "yan_zheng_ma": browser.captcha()})
    assert "商品已放入购物袋" in browser.get(meta_url(done))
    bag = browser.get(BAG)
    (n, quantity, row) = bag_rows(bag)[0]  # newest first
    assert quantity == "3" and "水润口红" in bag
    browser.get(BAG + "?xing_wei=shang_chu&gou_wu_dai_id=" + row)


def test_orders_and_bag_rows_change_only_for_their_owner(site, browser):
    generate_product_pages(browser)
    browser.login()
    add_to_bag(browser, "/sp/2026/12/1.html", 1)
    order = re.search(r"dian_dan_id=(\d+)", meta_url(browser.get("/yong_hu/gou_wu_dai/que_ren_ding_dan/"))).group(1)
    add_to_bag(browser, "/sp/2026/12/2.html", 2)
    (n, quantity, row), = bag_rows(browser.get(BAG))
    db = sqlite3.connect(site.root + "/App_Data/shop.db")
    items = "select count(*) from gou_wu_dai where ding_dan_id = %s and zhuang_tai = 1" % order
    ordered = db.execute(items).fetchone()

    other = Browser(site.base)
    register(other, "qianqi", "qianqi@example.com", "13900000007")
    assert "购物袋中无商品" in other.get("/yong_hu/gou_wu_dai/que_ren_ding_dan/")  # a new member: no bag, no order yet
    assert "您还没有提交订单" in other.get("/yong_hu/gou_wu_dai/cheng_gong_ti_jiao/")
    other.get(BAG + "?xing_wei=shang_chu&gou_wu_dai_id=" + row)
    other.post(BAG, {"xing_wei": "xiu_gai_shu_liang", "yi_ye_zhong_di_ji_tiao": "1", "shu_liang1": "9", "sp_id1": row})
    for page in ("din_dan_xiang_qing", "din_dan_zhuang_tai"):
        assert "没有此订单" in other.get("/yong_hu/wo_de_din_dan/%s/?ding_dan_id=%s" % (page, order))
    for page in ("din_dan_guan_li", "din_dan_xiang_qing", "din_dan_zhuang_tai"):
        for action in ("shang_chu", "fang_ru_gou_wu_che"):
            other.get("/yong_hu/wo_de_din_dan/%s/?xing_wei=%s&ding_dan_id=%s" % (page, action, order))
    assert "ding_dan_id=" + order not in other.get("/yong_hu/wo_de_din_dan/din_dan_guan_li/?fen_lei=2")

    assert db.execute("select zong_shu from gou_wu_dai where id = ?", (row,)).fetchone() == (2,)
    assert db.execute("select count(*) from ding_dan where id = ?", (order,)).fetchone() == (1,)
    assert db.execute(items).fetchone() == ordered
    db.close()
    browser.get(BAG + "?xing_wei=shang_chu&gou_wu_dai_id=" + row)


def test_amounts_with_cents(site, browser):
    db = sqlite3.connect(site.root + "/App_Data/shop.db")
    db.execute("update shang_pin set xian_jia = 45.5 where id = 3")
    db.commit()
    try:
        generate_product_pages(browser)
        browser.login()
        add_to_bag(browser, "/sp/2026/12/3.html", 1)
        pay_page = meta_url(browser.get("/yong_hu/gou_wu_dai/que_ren_ding_dan/"))
        assert "dian_dan_jin_e=55.5&" in pay_page  # 45.5 and the 10 postage
        order = re.search(r"dian_dan_id=(\d+)", pay_page).group(1)
        assert "总金额（含运费）：￥55.5" in browser.get("/yong_hu/wo_de_din_dan/din_dan_xiang_qing/?ding_dan_id=" + order)
        assert "55.5" in browser.get("/yong_hu/wo_de_din_dan/din_dan_zhuang_tai/?ding_dan_id=" + order)
    finally:
        db.execute("update shang_pin set xian_jia = 45 where id = 3")
        db.commit()
        db.close()
        generate_product_pages(browser)
