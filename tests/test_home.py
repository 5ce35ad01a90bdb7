import re, sqlite3, time

import pytest

# (xian_jia, yuan_jia, discount shown) for twelve more deals, newest first across day and hour 10:
# as text "2026-12-9 …" would sort before "2026-12-14 …" and "2026-12-10 …"
DEALS = [(68, 90, "7.6"), (59, 128, "4.6"), (30, 90, "3.3"), (5, 100, "0.5"), (100, 100, "10.0"), (45, 90, "5.0"),
         (70, 200, "3.5"), (88, 100, "8.8"), (10, 30, "3.3"), (20, 40, "5.0"), (33, 99, "3.3"), (77, 110, "7.0")]
DATES = ["2026-12-%d %d:00:00" % (d, h) for d in (14, 10, 9, 8, 7, 6) for h in (10, 9)]
# twenty-six more articles, newest first: one more than /hqgx/ shows on a page
ARTICLES = ["2026-12-%d %d:00:00" % (d, h) for d in range(15, 2, -1) for h in (10, 9)]


def prices(page):
    return re.findall(r"仅售(\d+)元，([^，]+)，", page)


def titles(page):
    return re.findall(r'g_g_l_zuo"><a [^>]*>([^<]*)</a>', page)


def names(page):
    return [name for price, name in prices(page)]


@pytest.fixture
def more_deals_and_articles(site):
    db = sqlite3.connect(site.root + "/App_Data/shop.db")
    for i, n in enumerate((7, 2, 11, 0, 5, 9, 3, 10, 1, 6, 4, 8)):  # ids out of date order
        xian_jia, yuan_jia, _ = DEALS[n]
        db.execute("insert into shang_pin (id, sp_ming_cheng, shuo_ming, xian_jia, yuan_jia, da_lei, zhuang_tai, fa_bu_shi_jian, tui_jia_shi_jian,"
                   " kai_shi, jie_shu) values (?, ?, '', ?, ?, 1, 0, ?, ?, '2026-12-1 10:00:00', '2027-12-1 10:00:00')",
                   (100 + i, "特卖%d" % n, xian_jia, yuan_jia, DATES[n], DATES[n]))
    for n, date in enumerate(ARTICLES):
        db.execute("insert into huo_qu_geng_xin (id, biao_ti, nei_rong, fa_bu_shi_jian) values (?, ?, '', ?)", (100 + n * 7 % 26, "文章%d" % n, date))
    db.commit()
    time.sleep(1.1)  # the page caches keep a page for gen_xin.txt's 1 second
    yield
    db.execute("delete from shang_pin where id >= 100")
    db.execute("delete from huo_qu_geng_xin where id >= 100")
    db.commit()
    db.close()
    time.sleep(1.1)


def test_home_lists_products_with_prices_and_discount(browser, more_deals_and_articles):
    page = browser.get("/")
    discounts = re.findall(r"折扣：</font>([^<]*)<", page)  # xian_jia in tenths of yuan_jia, one decimal
    assert dict(zip(names(page), discounts)) == {"特卖%d" % n: deal[2] for n, deal in enumerate(DEALS[:10])}


def test_lists_are_newest_first_and_page_on(browser, more_deals_and_articles):
    page = browser.get("/")
    assert names(page) == ["特卖%d" % n for n in range(10)]
    assert names(browser.get("/?pai_xu=5")) == names(page)  # the 时间 tab
    second = re.search(r'<a href="([^"]*ye=2)">2</a>', page).group(1)
    assert names(browser.get(second)) == ["特卖10", "特卖11", "保湿面霜", "水润口红", "美白精华"]
    assert names(browser.get("/wqtg/")) == names(page)
    articles = browser.get("/hqgx/")
    assert titles(articles) == ["文章%d" % n for n in range(25)]
    assert "{$" not in articles  # the head's description is filled too
    second = re.search(r'<a href="([^"]*ye=2)">2</a>', articles).group(1)
    assert titles(browser.get(second)) == ["文章25", "新品口红上市", "冬季护肤指南"]


def test_category_filter_narrows_and_bad_id_is_ignored(browser):
    assert prices(browser.get("/?da_lei=2")) == [("88", "水润口红")]
    assert len(prices(browser.get("/?da_lei=abc"))) == 3
