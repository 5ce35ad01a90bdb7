import sqlite3

from conftest import Browser


def register(browser, name, email, phone, code=None):
    browser.get("/zhu_ce/")
    return browser.post("/zhu_ce/Default.aspx", {
        "xing_wei": "ti_jiao", "yong_hu_ming": name, "Email": email, "shou_ji": phone, "xing_ming": "李四",
        "mi_ma": "abc123", "yan_zheng_ma": code or browser.captcha()})


def test_register_then_taken_name_email_phone_and_wrong_captcha_are_refused(browser):
    assert "恭喜您注册成功" in register(browser, "lisi", "lisi@example.com", "13900000001")
    assert "用户名已经被别人抢注了" in register(browser, "LiSi", "other@example.com", "13900000002")
    assert "邮箱已经被别人抢注了" in register(browser, "lisi2", "lisi@example.com", "13900000002")
    assert "手机号码已经被别人抢注了" in register(browser, "lisi2", "lisi2@example.com", "13900000001")
    assert "验证码输入错误" in register(browser, "lisi3", "lisi3@example.com", "13900000003", code="x")


def test_field_checks_and_menu_fragments(browser):
    check = lambda w, zhi, xing_wei="yan_zheng": browser.post("/zhu_ce/yan_zheng.aspx", {"xing_wei": xing_wei, "w": w, "zhi": zhi})
    assert "已经被注册" in check("yan_zheng_yong_hu_ming", "zhangsan")
    assert "可以注册" in check("yan_zheng_yong_hu_ming", "nobody")
    assert "已被注册" in check("yan_zheng_Email", "zhangsan@example.com")
    assert "已被注册" in check("yan_zheng_shou_ji", "13800000000")
    browser.captcha()
    assert "请输入正确的验证码" in check("yan_zheng_yan_zheng_ma", "0")
    assert "面霜" in check("huo_qu_zi_lei_cai_dan", "1", "huo_qu")
    assert "雅润" in check("huo_qu_pin_pai_cai_dan", "1", "huo_qu")
    assert "美白" in check("huo_qu_gong_xiao_cai_dan", "1", "huo_qu")
    assert "工商银行" in check("huo_qu_zhi_fu_zi_lei_cai_dan", "1", "huo_qu")
    assert "张三" in check("huo_qu_shou_jian_ren_xing_ming_cha_xun_jie_guo", "张", "huo_qu")


def test_login_by_name_phone_email_and_logout(browser):
    assert "恭喜登录成功" in browser.login("zhangsan")
    assert "中心首页" in browser.get("/yong_hu/")
    assert "恭喜登录成功" in browser.login("13800000000")
    assert "恭喜登录成功" in browser.login("ZhangSan@example.com")
    assert "退出成功" in browser.get("/yong_hu/tui_chu.aspx")
    assert "你还没有登录呢" in browser.get("/yong_hu/")
    assert "用户名或者密码错误" in browser.login("zhangsan", "wrong")


def test_admin_login_home_welcome_and_logout(browser):
    browser.get("/admin/deng_lu.aspx?xing_wei=tui_chu")
    assert "admin/deng_lu.aspx" in browser.get("/admin/hou_tai/welcome.aspx")
    browser.get("/admin/deng_lu.aspx")
    assert "验证码输入错误" in browser.post("/admin/deng_lu.aspx", {"xing_wei": "ti_jiao", "yong_hu": "admin", "mi_ma": "admin123", "yan_zheng_ma": "x"})
    assert "用户名或者密码错误" in browser.admin_login("wrong")
    assert "登录成功" in browser.admin_login()
    assert "/admin/wang_zhan_she_zhi.aspx" in browser.get("/admin/")
    assert "欢迎使用后台管理" in browser.get("/admin/hou_tai/welcome.aspx")
    browser.get("/admin/deng_lu.aspx?xing_wei=tui_chu")
    assert "admin/deng_lu.aspx" in browser.get("/admin/")


def test_a_login_belongs_to_its_own_browser_not_to_the_address(site, browser):
    assert "恭喜登录成功" in browser.login()
    other = Browser(site.base)  # another browser on the same machine
    assert "你还没有登录呢" in other.get("/yong_hu/")
    assert "中心首页" in browser.get("/yong_hu/")
    # the login page's cache must not hand the logged-in browser's redirect to the other one
    assert "/yong_hu/'>" in browser.get("/deng_lu/") and 'name="yong_hu_ming"' in other.get("/deng_lu/")


def test_a_captcha_is_used_once_and_a_form_without_one_is_refused(site, browser):
    browser.get("/yong_hu/tui_chu.aspx")
    browser.get("/deng_lu/")
    code = browser.captcha()
    form = {"yong_hu_ming": "zhangsan", "mi_ma": "wrong", "yan_zheng_ma": code}
    assert "用户名或者密码错误" in browser.post("/deng_lu/Default.aspx?xing_wei=ti_jiao", form)
    assert "验证码输入错误" in browser.post("/deng_lu/Default.aspx?xing_wei=ti_jiao", dict(form, mi_ma="123456"))
    fresh = Browser(site.base)  # has never loaded the captcha
    fresh.get("/deng_lu/")
    assert "验证码输入错误" in fresh.post("/deng_lu/Default.aspx?xing_wei=ti_jiao", dict(form, mi_ma="123456"))
    assert "验证码输入错误" in register(fresh, "wuming", "wuming@example.com", "13900000009", code="1234")


def test_passwords_are_stored_hashed_and_compared_with_their_case(site, browser):
    assert "恭喜您注册成功" in register(browser, "zhaoliu", "zhaoliu@example.com", "13900000005")
    db = sqlite3.connect(site.root + "/App_Data/shop.db")
    stored = db.execute("select mi_ma from yong_hu where yong_hu_ming = 'zhaoliu'").fetchone()[0]
    db.close()
    assert "abc123" not in stored
    assert "用户名或者密码错误" in browser.login("zhaoliu", "ABC123")
    assert "恭喜登录成功" in browser.login("zhaoliu", "abc123")
