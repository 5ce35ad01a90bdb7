// 品牌(1) 子类(2) 功效(3) 栏: 切换 "显示部分"(pp_aN) 和 "显示全部"(pp_bN)
function dian_ji_pin_pai(n) {
    var a = document.getElementById("pp_a" + n), b = document.getElementById("pp_b" + n);
    var quan_bu = a.style.display != "none";
    a.style.display = quan_bu ? "none" : "";
    b.style.display = quan_bu ? "" : "none";
}
// 幻灯片广告: 图片、链接、名称各用 "|" 分隔, 每 3 秒换一张
function huan_deng_pian(gif, link, ming) {
    var tu = gif.split("|"), lj = link.split("|"), mc = ming.split("|"), i = 0, kuang = document.getElementById("huan_deng_pian");
    if (!kuang || gif == "") return;
    function xian_shi() {
        kuang.innerHTML = '<a href="' + lj[i] + '" target="_blank"><img src="' + tu[i] + '" width="240" height="180" alt="' + mc[i] + '"></a><div>' + mc[i] + '</div>';
        i = (i + 1) % tu.length;
    }
    xian_shi();
    setInterval(xian_shi, 3000);
}
// 向 /zhu_ce/yan_zheng.aspx 提交 xing_wei, w, zhi, 把返回的 html 放进 id 为 mu_biao 的元素
function yan_zheng(xing_wei, w, zhi, mu_biao) {
    var x = new XMLHttpRequest();
    x.open("POST", "/zhu_ce/yan_zheng.aspx", true);
    x.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
    x.onload = function () { document.getElementById(mu_biao).innerHTML = x.responseText; };
    x.send("xing_wei=" + encodeURIComponent(xing_wei) + "&w=" + encodeURIComponent(w) + "&zhi=" + encodeURIComponent(zhi));
}
// 购物袋: 修改第 n 条的数量 (表单 gou_wu_dai 提交 xing_wei=xiu_gai_shu_liang, yi_ye_zhong_di_ji_tiao, shu_liang{n}, sp_id{n})
function xiu_gai_shu_liang(n) { var f = document.forms["gou_wu_dai"]; f.yi_ye_zhong_di_ji_tiao.value = n; f.submit(); return false; }
// 数量框只留数字
function liu_1(kuang, e) { kuang.value = kuang.value.replace(/[^0-9]/g, ""); }
