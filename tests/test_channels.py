import glob, os, re, sqlite3, time
from urllib.parse import quote


def names(page):
    return re.findall(r"仅售\d+元，([^，]+)，", page)


def test_past_discounts_filter_sort_page_and_search(browser):
    assert sorted(names(browser.get("/wqtg/"))) == ["保湿面霜", "水润口红", "美白精华"]
    assert names(browser.get("/wqtg/?da_lei=1&pai_xu=3")) == ["美白精华", "保湿面霜"]  # price low to high
    assert names(browser.get("/wqtg/?guan_jian_ci=" + quote("口红"))) == ["水润口红"]
    assert names(browser.get("/wqtg/?ye=2")) == []


def test_article_list_and_search(browser):
    page = browser.get("/hqgx/")
    assert "冬季护肤指南" in page and "新品口红上市" in page
    page = browser.get("/hqgx/?guan_jian_ci=" + quote("保湿"))  # found in the article's text, not its title
    assert "冬季护肤指南</a>" in page and "新品口红上市</a></div><div class=\"g_g_l_you\"" not in page


def test_message_board_lists_approved_messages_and_posting_needs_login(browser):
    page = browser.get("/lyb/")
    assert "什么时候发货？" in page and "下单后两天内发货" in page
    browser.get("/yong_hu/tui_chu.aspx")
    browser.get("/lyb/")
    assert "你还没有登录呢" in browser.post("/lyb/Default.aspx?xing_wei=ti_jiao", {"Content": "匿名留言"})
    browser.login()
    browser.get("/lyb/")
    assert "留言成功" in browser.post("/lyb/Default.aspx?xing_wei=ti_jiao", {"Content": "请问有赠品吗"})  # while the page is cached
    assert "留言成功" not in browser.get("/lyb/")


def test_buyer_reviews_show_shop_name_member_level_and_reply(site, browser):
    page = browser.get("/mjdp/")
    assert "评价了TA在美妆特卖买到的" in page and "用了一周皮肤很水润" in page
    assert "美妆特卖：</font>谢谢您的支持" in page and "会员等级2" in page
    db = sqlite3.connect(site.root + "/App_Data/shop.db")
    db.execute("update yong_hu set ji_fen = 500 where id = 1")  # the top of level 2
    db.commit()
    assert "会员等级2" in browser.get("/mjdp/?ji_fen=500")
    db.execute("update yong_hu set ji_fen = 120 where id = 1")
    db.commit()
    db.close()


def test_latest_reviews_of_a_removed_product_show_no_other_product(site, browser):
    db = sqlite3.connect(site.root + "/App_Data/shop.db")
    db.execute("insert into dian_ping (id, shang_pin_id, yong_hu_id, nei_rong, Time) values (50, 99, 99, '旧商品的点评', '2026-12-7 12:00:00')")
    db.execute("insert into dian_ping (id, shang_pin_id, yong_hu_id, nei_rong, Time) values (51, 1, 1, '又买了一瓶', '2026-12-8 12:00:00')")
    db.commit()
    try:
        for url in ("/?x=50", "/hqgx/?x=50"):  # the home page and the article list show the eight latest
            shown = re.findall(r'z_y_h_x2_cp"><a href="[^"]*" >([^<]*)</a></div><div[^>]*><img[^>]*>([^<]*)</div>', browser.get(url))
            assert shown[:2] == [("保湿面霜", "又买了一瓶"), ("", "旧商品的点评")], url
    finally:
        db.execute("delete from dian_ping where id >= 50")
        db.commit()
        db.close()


def test_article_pages_load_their_view_counters(browser):
    page = browser.get("/hqgx/")
    links = re.findall(r'href="\.\./\.\./\.\./\.\./((sybz|shfw|hqgx|gywm)/n\d+)"', page)  # the footer's
    assert len(links) == 8 and "../../../../hqgx/n1/" in page  # and the list's
    counter = {"sybz": "shi_yong_bang_zu", "hqgx": "huo_qu_geng_xin", "gywm": "guan_yu_wo_men"}
    for link, channel in links:
        page = browser.get("/" + link)
        assert "<h1>" in page and 'href="/gywm/n2"' in page, link  # the title and the site's footer links
        table, xin_xi_id = counter.get(channel), link.split("/n")[1]
        assert table is None or '<script src="/admin/bang_zu/%s/ts_js/%s_liu_lan_ci_shu.aspx?xin_xi_id=%s">' % (table, table, xin_xi_id) in page, link


def test_view_counters_count_once_per_visitor_and_hour(site, browser):
    # what each counter answers for a non-numeric id: 004 and 021 count id 0, 016 answers 0, 040 nothing
    bad_id = {"guan_yu_wo_men": "1", "huo_qu_geng_xin": "0", "gou_wu_da_ren": "1", "shi_yong_bang_zu": None}
    for table, bad in bad_id.items():
        url = "/admin/bang_zu/%s/ts_js/%s_liu_lan_ci_shu.aspx?xin_xi_id=" % (table, table)
        first = browser.get(url + "1")
        assert first.strip() == 'document.write("<font color=\\"red\\">1</font>");', table
        assert browser.get(url + "1") == first  # a reload within the hour is not counted
        answer = browser.get(url + "abc").strip()
        assert answer == ("" if bad is None else 'document.write("<font color=\\"red\\">%s</font>");' % bad), table
        for f in glob.glob(site.root + "/admin/bang_zu/%s/kong_zhi/*" % table):
            os.utime(f, (time.time() - 7200, time.time() - 7200))
        assert browser.get(url + "1") == first.replace(">1<", ">2<"), table  # a view after the hour counts again
