Y = "/yong_hu/wo_de_zi_liao/"


def test_edit_my_data_shows_and_saves(browser):
    browser.login()
    assert 'value="张三"' in browser.get(Y + "zi_liao_xiu_gai/")
    fields = {"xing_ming": "张三丰", "shou_ji": "13800000000", "gu_ding_dian_hua": "021-1", "you_bian": "200000",
              "xing_bie": "女", "sheng_ri": "1990-1-1", "cheng_shi": "上海", "qq": "10001",
              "shou_huo_di_zhi": "南京路2号", "Email": "zhangsan@example.com"}
    assert "您的资料已修改" in browser.post("?xing_wei=xiu_gai", fields)
    page = browser.get(Y + "zi_liao_xiu_gai/")
    assert 'value="张三丰"' in page and 'value="南京路2号"' in page
    assert '<option value="女" selected="selected">' in page


def test_receiver_and_delivery_time_save_and_go_to_order_confirmation(browser):
    browser.login()
    browser.get(Y + "zi_liao_xiu_gai/xiu_gai_shou_huo_ren/")
    fields = {"xing_ming": "王五", "shou_ji": "13700000000", "gu_ding_dian_hua": "", "you_bian": "100000",
              "cheng_shi": "北京", "shou_huo_di_zhi": "长安街1号"}
    assert "que_ren_ding_dan" in browser.post("?xing_wei=xiu_gai", fields)
    assert 'value="长安街1号"' in browser.get(Y + "zi_liao_xiu_gai/xiu_gai_shou_huo_ren/")
    assert "que_ren_ding_dan" in browser.get("?xing_wei=qu_xiao_xiu_gai")
    browser.get(Y + "zi_liao_xiu_gai/xiu_gai_shou_huo_shi_jian/")
    assert "您的资料已修改" in browser.post("?xing_wei=xiu_gai", [("shou_huo_shi_jian", "送货时间不限"),
        ("shou_huo_shi_jian", "只双休日/节假日送货(工作日不用送)"), ("te_shu_shuo_ming", "请放门卫")])
    page = browser.get(Y + "zi_liao_xiu_gai/xiu_gai_shou_huo_shi_jian/")
    assert page.count('checked="true"') == 2 and "请放门卫" in page


def test_payment_method_needs_login_and_saves(browser):
    browser.get("/yong_hu/tui_chu.aspx")
    assert "你还没有登录呢" in browser.get(Y + "zi_liao_xiu_gai/xiu_gai_zhi_fu_fang_shi/")
    browser.login()
    browser.get(Y + "zi_liao_xiu_gai/xiu_gai_zhi_fu_fang_shi/")
    assert "que_ren_ding_dan" in browser.post("?xing_wei=xiu_gai", {"zhi_fu_da_lei": "1,wyzx", "zhi_fu_zi_lei": "2,wyzx", "yu_e_you_xian_ma": "1"})
    page = browser.get(Y + "zi_liao_xiu_gai/xiu_gai_zhi_fu_fang_shi/")
    assert 'value="1,wyzx" selected="selected"' in page and 'value="2,wyzx" selected="selected"' in page
    assert 'value="1" checked="true"' in page


def test_password_change_rules(browser):
    browser.get("/yong_hu/tui_chu.aspx")
    assert "你还没有登录呢" in browser.get(Y + "mi_ma_xiu_gai/")
    browser.login()
    browser.get(Y + "mi_ma_xiu_gai/")
    change = lambda old, new, confirm: browser.post("?xing_wei=xiu_gai", {"mi_ma": old, "xin_mi_ma": new, "que_ren_mi_ma": confirm})
    assert "原始密码错误" in change("nope12", "abc456", "abc456")
    assert "新密码格式错误" in change("123456", "a!", "a!")
    assert "确认密码错误" in change("123456", "abc456", "abc457")
    assert "密码成功修改" in change("123456", "abc456", "abc456")
    assert "密码成功修改" in change("abc456", "abc789", "abc789")
    # a browser that sends no Referer gets the same answer, and the page back
    saved = browser.post("?xing_wei=xiu_gai", {"mi_ma": "abc789", "xin_mi_ma": "123456", "que_ren_mi_ma": "123456"}, referer=False)
    assert "密码成功修改" in saved and "URL=/yong_hu/wo_de_zi_liao/mi_ma_xiu_gai/" in saved
    assert "修改次数过多" in change("123456", "abc456", "abc456")
    assert "恭喜登录成功" in browser.login("zhangsan", "123456")


def test_recovery_question_needs_a_three_character_answer(browser):
    browser.login()
    assert "会员：zhangsan" in browser.get(Y + "mi_ma_xun_hui/")
    assert "答案不能少于3个字符" in browser.post("?xing_wei=xiu_gai", {"wen_ti": "小学名字", "da_an": "ab"})
    assert "设置好了" in browser.post("?xing_wei=xiu_gai", {"wen_ti": "小学名字", "da_an": "实验小学"})
