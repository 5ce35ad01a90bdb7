import re, sqlite3, uuid
import urllib.request

from test_shopping import add_to_bag, generate_product_pages, meta_url

GIF = b"GIF89a\x01\x00\x01\x00\x80\x00\x00\xff\xff\xff\x00\x00\x00!\xf9\x04\x01\x00\x00\x00\x00,\x00\x00\x00\x00\x01\x00\x01\x00\x00\x02\x02D\x01\x00;"
ORDERS = "/admin/shang_pin/ding_dan_guan_li/"


def place_orders(browser, count):
    generate_product_pages(browser)
    browser.login()
    ids = []
    for _ in range(count):
        add_to_bag(browser, "/sp/2026/12/3.html", 1)
        ids.append(re.search(r"dian_dan_id=(\d+)", meta_url(browser.get("/yong_hu/gou_wu_dai/que_ren_ding_dan/"))).group(1))
    return ids


def listed(page):
    return re.findall(r'name="xuan_ze\d+"[^>]*value="(\d+)"', page)


def upload(browser, page_url, name, content_type, data):
    """Posts the page's WebForms form with the file, as a browser does."""
    page = browser.get(page_url)
    fields = dict(re.findall(r'<input type="hidden" name="([^"]+)" id="[^"]*" value="([^"]*)"', page))
    fields["Button1"] = "上传"
    boundary = uuid.uuid4().hex
    body = b"".join(b"--%s\r\nContent-Disposition: form-data; name=\"%s\"\r\n\r\n%s\r\n" % (boundary.encode(), k.encode(), v.encode()) for k, v in fields.items())
    body += b"--%s\r\nContent-Disposition: form-data; name=\"FileUpload1\"; filename=\"%s\"\r\nContent-Type: %s\r\n\r\n" % (boundary.encode(), name.encode(), content_type.encode()) + data + b"\r\n--%s--\r\n" % boundary.encode()
    req = urllib.request.Request(browser.referer, body, {"Content-Type": "multipart/form-data; boundary=" + boundary, "Referer": browser.referer})
    with browser.opener.open(req, timeout=120) as r:
        return r.read().decode("utf-8")


def test_pages_send_a_visitor_to_the_admin_login(browser):
    browser.get("/admin/deng_lu.aspx?xing_wei=tui_chu")
    for url in ("/admin/wang_zhan_she_zhi.aspx", ORDERS, "/admin/shang_pin/ding_dan_xiu_gai/?ding_dan_id=1",
                "/admin/jiao_liu/dian_ping_guan_li/", "/admin/jiao_liu/dian_ping_xiang_qing/?id=1", "/admin/shang_pin/sp_jin_tai/"):
        assert "admin/deng_lu.aspx'>" in browser.get(url), url


def test_site_settings_change_the_shop_name_and_cache_time(site, browser):
    browser.admin_login()
    form = browser.get("/admin/wang_zhan_she_zhi.aspx")
    fields = dict(re.findall(r'<input name="(\w+)" value="([^"]*)"', form))
    fields.update(wan_zhan_ming="新美妆", shi_chang="2", dan_wei="1", tong_ji_dai_ma="<script>var tong_ji = 1;</script>")
    browser.post("?xing_wei=xiu_gai", fields)
    assert 'value="新美妆"' in browser.get("/admin/wang_zhan_she_zhi.aspx")
    assert open(site.root + "/mo_ban/pei_zhi/gen_xin.txt").read() == "2,1"
    assert "<title>新美妆</title>" in browser.get("/deng_lu/?x=1")
    fields.update(wan_zhan_ming="美妆特卖", shi_chang="1")
    browser.post("/admin/wang_zhan_she_zhi.aspx?xing_wei=xiu_gai", fields)


def test_order_list_filters_search_and_bulk_actions(site, browser):
    first, second = place_orders(browser, 2)
    browser.admin_login()
    assert {first, second} <= set(listed(browser.get(ORDERS)))
    browser.get(ORDERS)
    assert "成功将1条订单设置为已支付订单" in browser.post(ORDERS, {"xing_wei": "she_wei_yi_zhi_fu", "xuan_ze1": first})
    paid, unpaid = listed(browser.get(ORDERS + "?zhi_fu=1")), listed(browser.get(ORDERS + "?zhi_fu=0"))
    assert first in paid and second not in paid and second in unpaid
    assert "?zhi_fu=0&an_zhao_shen_me_pai_xu=jin_e" in browser.get(ORDERS + "?zhi_fu=0")  # the sort links keep the filter
    assert listed(browser.get(ORDERS + "?ggclx=id&guan_jian_ci=" + second)) == [second]
    assert second in listed(browser.get(ORDERS + "?zhi_fu_da_lei=1"))
    assert listed(browser.get(ORDERS + "?zhi_fu_da_lei=4")) == []
    browser.get(ORDERS)
    assert "成功将1条订单设置为未支付订单" in browser.post(ORDERS, {"xing_wei": "she_wei_wei_zhi_fu", "xuan_ze1": first})
    assert first in listed(browser.get(ORDERS + "?zhi_fu=0"))
    assert "成功将2条信息设为推荐" in browser.post(ORDERS, {"xing_wei": "tui_jian", "xuan_ze1": first, "xuan_ze2": second})
    assert "成功取消推荐1条信息" in browser.post(ORDERS, {"xing_wei": "qu_xiao_tui_jian", "xuan_ze1": first})
    assert "成功删除1条信息" in browser.post(ORDERS, {"xing_wei": "shang_chu", "xuan_ze1": second, "xuan_ze2": "x"})
    assert second not in listed(browser.get(ORDERS))

    db = sqlite3.connect(site.root + "/App_Data/shop.db")
    db.execute("insert into er_shou_fang (id) values (?)", (first,))
    db.commit()
    edit_link = re.search(r'href="(\.\./ding_dan_xiu_gai/\?ding_dan_id=%s&fan_hui_url=[^"]+)"' % first, browser.get(ORDERS + "?zhi_fu=0&an_zhao_shen_me_pai_xu=id")).group(1)
    edit = browser.get(edit_link)
    assert "订购人" in edit and "张三" in edit
    form = dict(re.findall(r'<input type="hidden" name="(\w+)" value="([^"]*)">', edit))
    action = re.search(r'<form method="post"(?: action="([^"]*)")?>', edit).group(1) or browser.referer  # none: its own address
    deal = dict(form, cheng_jiao_jia="100", mian_ji="80", shi="2", ting="1", wei="1", chu="1",
                xiao_qu_ming="阳光小区", xiao_qu_di_zhi="人民路1号", kh_xing_ming="赵六", kh_dian_hua="13600000000")
    assert "客户评价不能少于10个字符" in browser.post(action, dict(deal, kh_ping_jia="很好"))
    saved = browser.post(action, dict(deal, kh_ping_jia="服务很好，送货及时，非常满意"))
    assert "修改成功" in saved and "URL=" + ORDERS in saved and "?zhi_fu=0&amp;an_zhao_shen_me_pai_xu=id'>" in saved  # back to the list with its filters
    assert db.execute("select kh_xing_ming, shi_fou_cheng_jiao from er_shou_fang where id = ?", (first,)).fetchall() == [("赵六", 1)]
    db.close()


def test_reviews_read_reply_and_delete(browser):
    browser.admin_login()
    reviews = browser.get("/admin/jiao_liu/dian_ping_guan_li/")
    assert "未查阅" in reviews and "颜色很正" in reviews
    detail = browser.get("/admin/jiao_liu/dian_ping_xiang_qing/?id=2")
    assert "颜色很正" in detail and "回复点评" in detail
    assert "未查阅" not in browser.get("/admin/jiao_liu/dian_ping_guan_li/")
    browser.get("/admin/jiao_liu/dian_ping_xiang_qing/?id=2")
    assert "回复成功" in browser.post("?xing_wei=ti_jiao_hui_fu&id=2", {"Content": "感谢好评"})
    assert "已回复" in browser.get("/admin/jiao_liu/dian_ping_guan_li/")
    assert "美妆特卖：</font>感谢好评" in browser.get("/mjdp/?x=2")
    browser.get("/admin/jiao_liu/dian_ping_guan_li/")
    assert "成功删除1条信息" in browser.post("?xing_wei=shang_chu", {"xuan_ze1": "2"})
    assert "颜色很正" not in browser.get("/admin/jiao_liu/dian_ping_guan_li/")


def test_ad_and_product_image_uploads_take_images_only(site, browser):
    browser.admin_login()
    ad = "/admin/guang_gao_guang_li/up/yi_zhang_tu_pian.aspx"
    assert "文件上传成功" in upload(browser, ad, "a.gif", "image/gif", GIF)
    assert "文件上传成功" in upload(browser, ad, "a.jpg", "image/jpeg", b"\xff\xd8\xff\xe0\x00\x10JFIF\x00\xff\xd9")
    assert "文件类型不符" in upload(browser, ad, "a.txt", "text/plain", b"hello")
    product = "/admin/shang_pin/fa_bu_shang_pin/up/yi_zhang_tu_pian.aspx?id=1"
    saved = upload(browser, product, "b.gif", "image/gif", GIF).replace("\\", "/")  # a browser reads \ in a URL as /
    src = re.search(r'<img src="[./]*(/sp/tu_pian/[^"]+\.gif)"', saved).group(1)
    assert open(site.root + src, "rb").read() == GIF
    assert "文件类型不符" in upload(browser, product, "b.txt", "text/plain", b"hello")
