import re


def prices(page):
    return re.findall(r"仅售(\d+)元，([^，]+)，", page)


def test_home_lists_products_with_prices_and_discount(browser):
    page = browser.get("/")
    assert sorted(prices(page)) == [("45", "美白精华"), ("70", "保湿面霜"), ("88", "水润口红")]
    # 70 against an original 200 is 3.5折, 88 against 100 is 8.8折
    discounts = re.findall(r"折扣：</font>([^<]*)<", page)
    assert "3.5" in discounts and "8.8" in discounts


def test_category_filter_narrows_and_bad_id_is_ignored(browser):
    assert prices(browser.get("/?da_lei=2")) == [("88", "水润口红")]
    assert len(prices(browser.get("/?da_lei=abc"))) == 3
