PRAGMA journal_mode = WAL;

CREATE TABLE [da_lei] (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  fen_lei_ming TEXT
);
CREATE TABLE [dian_ping] (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  Time TEXT,
  hui_fu TEXT,
  nei_rong TEXT,
  shang_pin_id INTEGER DEFAULT 0,
  yong_hu_id INTEGER DEFAULT 0,
  zhuang_tai INTEGER DEFAULT 0
);
CREATE TABLE [ding_dan] (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  di_da_cheng_shi TEXT,
  jin_e REAL DEFAULT 0,
  tui_jian INTEGER DEFAULT 0,
  xia_dan_shi_jian TEXT,
  xu_lie_hao TEXT,
  yong_hu_id INTEGER DEFAULT 0,
  zhi_fu INTEGER DEFAULT 0,
  zhi_fu_da_lei INTEGER DEFAULT 0,
  zhi_fu_zi_lei INTEGER DEFAULT 0,
  zhuang_tai INTEGER DEFAULT 0
);
CREATE TABLE [er_shou_fang] (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  cheng_jiao_jia REAL DEFAULT 0,
  chu TEXT,
  kh_dian_hua TEXT,
  kh_ping_jia TEXT,
  kh_xing_ming TEXT,
  mian_ji TEXT,
  shi TEXT,
  shi_fou_cheng_jiao INTEGER DEFAULT 0,
  ting TEXT,
  wei TEXT,
  xiao_qu_di_zhi TEXT,
  xiao_qu_ming TEXT
);
CREATE TABLE [gong_xiao] (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  fen_lei_ming TEXT,
  shang_ji_fen_lei_id INTEGER DEFAULT 0
);
CREATE TABLE [gou_wu_da_ren] (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  zong_dian_ji INTEGER DEFAULT 0
);
CREATE TABLE [gou_wu_dai] (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  chi_ma_id INTEGER DEFAULT 0,
  chi_ma_ming TEXT,
  ding_dan_id INTEGER DEFAULT 0,
  shi_jian TEXT,
  sp_id INTEGER DEFAULT 0,
  sp_ming_cheng TEXT,
  sp_tu_pian TEXT,
  xian_jia REAL DEFAULT 0,
  yong_hu_id INTEGER DEFAULT 0,
  yuan_jia REAL DEFAULT 0,
  zhuang_tai INTEGER DEFAULT 0,
  zong_shu INTEGER DEFAULT 0
);
CREATE TABLE [guan_yu_wo_men] (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  biao_ti TEXT,
  zong_dian_ji INTEGER DEFAULT 0
);
CREATE TABLE [guang_gao] (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  guang_gao_gif TEXT,
  guang_gao_link TEXT,
  guang_gao_ming TEXT,
  guang_gao_wei_zhi INTEGER DEFAULT 0
);
CREATE TABLE [guang_li_yuan] (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  bie_an TEXT,
  di_zhi TEXT,
  dian_hua1 TEXT,
  dian_hua2 TEXT,
  dian_hua3 TEXT,
  fu_wu_fan_wei TEXT,
  gong_si_qu_yu TEXT,
  gong_zuo_shi_jian TEXT,
  lian_xi_ren TEXT,
  mi_ma TEXT,
  mian_yun_fei TEXT,
  qq1 TEXT,
  qq2 TEXT,
  qq3 TEXT,
  tong_ji_dai_ma TEXT,
  wan_zhan_ming TEXT,
  yong_hu_ming TEXT,
  you_qing_lian_jie_yao_qiu TEXT,
  you_xiang TEXT,
  yun_fei TEXT
);
CREATE TABLE [huo_qu_geng_xin] (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  biao_ti TEXT,
  fa_bu_shi_jian TEXT,
  nei_rong TEXT,
  zong_dian_ji INTEGER DEFAULT 0
);
CREATE TABLE [link] (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  lian_jie_lei_xing INTEGER DEFAULT 0,
  link_ming TEXT,
  link_url TEXT,
  tu_pian_url TEXT
);
CREATE TABLE [liu_yan_ban] (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  hui_fu TEXT,
  nei_rong TEXT,
  shi_jian TEXT,
  yong_hu_id INTEGER DEFAULT 0,
  zhuang_tai INTEGER DEFAULT 0
);
CREATE TABLE [pin_pai] (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  fen_lei_ming TEXT,
  shang_ji_fen_lei_id INTEGER DEFAULT 0
);
CREATE TABLE [shang_pin] (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  cai_zhi TEXT,
  chan_di TEXT,
  chi_ma1 TEXT,
  chi_ma1_zong_shu INTEGER DEFAULT 0,
  chi_ma2 TEXT,
  chi_ma2_zong_shu INTEGER DEFAULT 0,
  chi_ma3 TEXT,
  chi_ma3_zong_shu INTEGER DEFAULT 0,
  chi_ma4 TEXT,
  chi_ma4_zong_shu INTEGER DEFAULT 0,
  chi_ma5 TEXT,
  chi_ma5_zong_shu INTEGER DEFAULT 0,
  da_lei INTEGER DEFAULT 0,
  fa_bu_shi_jian TEXT,
  gong_xiao INTEGER DEFAULT 0,
  gou_mai_ren_shu INTEGER DEFAULT 0,
  ji_fen INTEGER DEFAULT 0,
  jie_shu TEXT,
  kai_shi TEXT,
  liu_lan_ci_shu INTEGER DEFAULT 0,
  pin_pai INTEGER DEFAULT 0,
  shuo_ming TEXT,
  sp_ming_cheng TEXT,
  tui_jia_shi_jian TEXT,
  xian_jia REAL DEFAULT 0,
  yuan_jia REAL DEFAULT 0,
  zhuang_tai INTEGER DEFAULT 0,
  zi_lei INTEGER DEFAULT 0
);
CREATE TABLE [shi_yong_bang_zu] (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  biao_ti TEXT,
  zong_dian_ji INTEGER DEFAULT 0
);
CREATE TABLE [shou_hou_fu_wu] (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  biao_ti TEXT,
  zong_dian_ji INTEGER DEFAULT 0
);
CREATE TABLE [sp_tu_pian] (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  miao_shu TEXT,
  shang_pin_id INTEGER DEFAULT 0,
  shi_jian TEXT,
  tu_pian_lei_xing INTEGER DEFAULT 0,
  wen_jian_ming TEXT
);
CREATE TABLE [wang_zhan_zi_yuan] (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  create_time TEXT,
  imagename TEXT,
  kind INTEGER DEFAULT 0,
  link TEXT,
  title TEXT
);
CREATE TABLE [yong_hu] (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  Email TEXT,
  cheng_shi TEXT,
  da_an TEXT,
  di_qu_id INTEGER DEFAULT 0,
  gu_ding_dian_hua TEXT,
  ji_fen INTEGER DEFAULT 0,
  mi_ma TEXT,
  qq TEXT,
  sheng_fen_id INTEGER DEFAULT 0,
  sheng_ri TEXT,
  shou_huo_di_zhi TEXT,
  shou_huo_shi_jian TEXT,
  shou_ji TEXT,
  te_shu_shuo_ming TEXT,
  ti_xian_mi_ma TEXT,
  tou_xiang TEXT,
  wen_ti TEXT,
  xian_id INTEGER DEFAULT 0,
  xing_bie TEXT,
  xing_ming TEXT,
  yong_hu_lei_xing INTEGER DEFAULT 0,
  yong_hu_ming TEXT,
  you_bian TEXT,
  yu_e REAL DEFAULT 0,
  yu_e_you_xian_ma TEXT,
  zhi_fu_da_lei INTEGER DEFAULT 0,
  zhi_fu_mi_ma TEXT,
  zhi_fu_zi_lei INTEGER DEFAULT 0,
  zhu_ce_shi_jian TEXT,
  zhuang_tai INTEGER DEFAULT 0
);
CREATE TABLE [zhi_fu_fang_shi] (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  qu_yu_ming TEXT,
  shang_ji_qu_yu_id INTEGER DEFAULT 0,
  zhi_xing_wen_jian TEXT
);
CREATE TABLE [zi_lei] (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  fen_lei_ming TEXT,
  shang_ji_fen_lei_id INTEGER DEFAULT 0
);

-- 网站设置(id 1), 后台账号 admin / admin123 (密码存的是 盐:散列, 见 PublicClass.mi_ma_san_lie)
INSERT INTO [guang_li_yuan] (id, yong_hu_ming, mi_ma, wan_zhan_ming, gong_si_qu_yu, lian_xi_ren, di_zhi, dian_hua1, dian_hua2, dian_hua3, you_xiang, bie_an, gong_zuo_shi_jian, yun_fei, mian_yun_fei, tong_ji_dai_ma, fu_wu_fan_wei, qq1, qq2, qq3, you_qing_lian_jie_yao_qiu)
VALUES (1, 'admin', 'AoxIP1nn1Pc2moixetXTwA==:H1QLkA5gXZ+41ZheuI6qqdhuqjo=', '美妆特卖', '上海', '王经理', '上海市南京路1号', '021-12345678', '', '', 'service@shop.example', '沪ICP备00000000号', '9:00-18:00', '10', '99', '', '全国', '', '', '', '');

INSERT INTO [da_lei] (id, fen_lei_ming) VALUES (1, '护肤'), (2, '彩妆');
INSERT INTO [zi_lei] (id, fen_lei_ming, shang_ji_fen_lei_id) VALUES (1, '面霜', 1), (2, '精华', 1), (3, '口红', 2);
INSERT INTO [pin_pai] (id, fen_lei_ming, shang_ji_fen_lei_id) VALUES (1, '雅润', 1), (2, '红妆', 2);
INSERT INTO [gong_xiao] (id, fen_lei_ming, shang_ji_fen_lei_id) VALUES (1, '保湿', 1), (2, '美白', 1), (3, '持久', 2);

INSERT INTO [shang_pin] (id, sp_ming_cheng, shuo_ming, xian_jia, yuan_jia, da_lei, zi_lei, pin_pai, gong_xiao, zhuang_tai, fa_bu_shi_jian, tui_jia_shi_jian, gou_mai_ren_shu, liu_lan_ci_shu, cai_zhi, chan_di, ji_fen, kai_shi, jie_shu, chi_ma1, chi_ma1_zong_shu, chi_ma2, chi_ma2_zong_shu)
VALUES (1, '保湿面霜', '深层补水一整天', 70, 200, 1, 1, 1, 1, 0, '2026-12-1 10:00:00', '2026-12-3 10:00:00', 12, 30, '乳霜', '上海', 7, '2026-12-1 10:00:00', '2027-12-1 10:00:00', '50ml', 100, '100ml', 50),
       (2, '水润口红', '显色不拔干', 88, 100, 2, 3, 2, 3, 0, '2026-12-2 10:00:00', '2026-12-2 10:00:00', 5, 20, '膏体', '广州', 8, '2026-12-2 10:00:00', '2027-12-2 10:00:00', '3.5g', 200, '', 0),
       (3, '美白精华', '淡斑提亮', 45, 90, 1, 2, 1, 2, 0, '2026-12-3 10:00:00', '2026-12-1 10:00:00', 30, 10, '液体', '杭州', 4, '2026-12-3 10:00:00', '2027-12-3 10:00:00', '30ml', 80, '', 0);
INSERT INTO [sp_tu_pian] (shang_pin_id, tu_pian_lei_xing, wen_jian_ming, shi_jian, miao_shu) VALUES
       (1, 1, '1.gif', '2026-12-1 10:00:00', '保湿面霜'), (2, 1, '2.gif', '2026-12-2 10:00:00', '水润口红'), (3, 1, '3.gif', '2026-12-3 10:00:00', '美白精华');

-- 支付方式: 大类 shang_ji_qu_yu_id = 0, zhi_xing_wen_jian 是 /yong_hu/zhi_fu/zhi_xing/ 下的支付页目录
INSERT INTO [zhi_fu_fang_shi] (id, qu_yu_ming, shang_ji_qu_yu_id, zhi_xing_wen_jian) VALUES
       (1, '网上银行', 0, 'wyzx'), (2, '工商银行', 1, 'wyzx'), (3, '建设银行', 1, 'wyzx'), (4, '货到付款', 0, ''), (5, '现金', 4, '');

INSERT INTO [shi_yong_bang_zu] (id, biao_ti, zong_dian_ji) VALUES (1, '如何购物', 0), (2, '如何付款', 0);
INSERT INTO [shou_hou_fu_wu] (id, biao_ti, zong_dian_ji) VALUES (1, '退换货政策', 0), (2, '配送说明', 0);
INSERT INTO [huo_qu_geng_xin] (id, biao_ti, nei_rong, fa_bu_shi_jian, zong_dian_ji) VALUES
       (1, '冬季护肤指南', '冬天要注意保湿。', '2026-12-1 9:00:00', 0), (2, '新品口红上市', '多种颜色可选。', '2026-12-2 9:00:00', 0);
INSERT INTO [guan_yu_wo_men] (id, biao_ti, zong_dian_ji) VALUES (1, '公司简介', 0), (2, '联系我们', 0);
INSERT INTO [gou_wu_da_ren] (id, zong_dian_ji) VALUES (1, 0);

INSERT INTO [guang_gao] (guang_gao_ming, guang_gao_gif, guang_gao_link, guang_gao_wei_zhi) VALUES
       ('冬季大促', 'top.gif', '/wqtg/', 1), ('新品上市', 'hdp1.gif', '/', 2), ('会员专享', 'hdp2.gif', '/zhu_ce/', 2);
INSERT INTO [link] (link_ming, link_url, tu_pian_url, lian_jie_lei_xing) VALUES
       ('示例链接', 'http://www.example.com/', '', 0), ('示例图片链接', 'http://www.example.com/', 'tu_pian/wu_tu.gif', 1);

-- 示例会员(密码 123456 的 盐:散列, 支付方式: 网上银行 - 工商银行) 和他的点评、留言
INSERT INTO [yong_hu] (id, yong_hu_ming, mi_ma, Email, shou_ji, xing_ming, zhu_ce_shi_jian, yong_hu_lei_xing, ji_fen, yu_e, zhi_fu_da_lei, zhi_fu_zi_lei)
VALUES (1, 'zhangsan', '7YPrbHJgFKkmLVDUnKXg7w==:mIUVsb1rXLA3jNkSAmfIiUD3rCI=', 'zhangsan@example.com', '13800000000', '张三', '2026-11-1 8:00:00', 0, 120, 0, 1, 2);
INSERT INTO [dian_ping] (shang_pin_id, yong_hu_id, nei_rong, hui_fu, Time, zhuang_tai) VALUES
       (1, 1, '用了一周皮肤很水润', '谢谢您的支持', '2026-12-5 12:00:00', 2), (2, 1, '颜色很正', '', '2026-12-6 12:00:00', 0);
INSERT INTO [liu_yan_ban] (nei_rong, yong_hu_id, shi_jian, hui_fu, zhuang_tai) VALUES ('什么时候发货？', 1, '2026-12-6 8:00:00', '下单后两天内发货', 2);
