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
