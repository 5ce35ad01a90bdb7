"""Starts the site the README's way (./start.sh PORT DIR) from a temporary copy of site/ with a fresh
database, and gives the tests a browser-like client: cookies kept, Referer sent, redirects followed."""
import http.cookiejar, os, re, shutil, signal, socket, subprocess, tempfile, time, urllib.parse, urllib.request
import pytest

ROOT = os.path.dirname(os.path.dirname(os.path.abspath(__file__)))


def free_port():
    with socket.socket() as s:
        s.bind(("127.0.0.1", 0))
        return s.getsockname()[1]


@pytest.fixture(scope="session")
def site():
    tmp = tempfile.mkdtemp()
    root = os.path.join(tmp, "site")
    shutil.copytree(os.path.join(ROOT, "site"), root,
                    ignore=shutil.ignore_patterns("shop.db*", "huan_cun", "*.txt"))
    shutil.copy(os.path.join(ROOT, "site/mo_ban/pei_zhi/gen_xin.txt"), os.path.join(root, "mo_ban/pei_zhi/"))
    shutil.copy(os.path.join(ROOT, "site/mo_ban/pei_zhi/fen_lei.txt"), os.path.join(root, "mo_ban/pei_zhi/"))
    port = free_port()
    proc = subprocess.Popen([os.path.join(ROOT, "start.sh"), str(port), root], start_new_session=True,
                            stdout=subprocess.DEVNULL, stderr=subprocess.DEVNULL)
    base = "http://127.0.0.1:%d" % port
    for _ in range(120):
        try:
            urllib.request.urlopen(base + "/js/shop.js", timeout=2)
            break
        except OSError:
            time.sleep(0.5)
    Browser(base).get("/")  # the first request compiles the page: let it finish before the tests time anything
    yield type("Site", (), {"base": base, "root": root})
    os.killpg(proc.pid, signal.SIGTERM)
    proc.wait(10)
    shutil.rmtree(tmp, ignore_errors=True)


class Browser:
    def __init__(self, base):
        self.base = base
        self.referer = base + "/"
        self.opener = urllib.request.build_opener(urllib.request.HTTPCookieProcessor(http.cookiejar.CookieJar()))

    def open(self, path, data=None):
        url = urllib.parse.quote(urllib.parse.urljoin(self.referer, path), safe=":/?&=%#;,+@")  # as a browser sends it
        body = urllib.parse.urlencode(data).encode() if data is not None else None  # a dict, or pairs for repeated keys
        req = urllib.request.Request(url, body, {"Referer": self.referer, "User-Agent": "Mozilla/5.0"})
        try:
            with self.opener.open(req, timeout=120) as r:
                self.referer = r.geturl()
                return r.read().decode("utf-8", "replace")
        except urllib.error.HTTPError as e:  # show the server's error page
            raise AssertionError(re.sub(r"(?s)<style.*?</style>|<[^>]+>|\s+", " ", e.read().decode("utf-8", "replace"))[:1500]) from None

    def get(self, path):
        return self.open(path)

    def captcha(self):
        """Reads the code from the captcha image, as a person would."""
        referer = self.referer
        code = "".join(re.findall(r">(\d)</text>", self.open("/yan_zheng_ma.aspx")))
        self.referer = referer
        return code

    def login(self, name="zhangsan", password="123456"):
        self.get("/yong_hu/tui_chu.aspx")
        self.get("/deng_lu/")
        return self.post("/deng_lu/Default.aspx?xing_wei=ti_jiao",
                         {"yong_hu_ming": name, "mi_ma": password, "yan_zheng_ma": self.captcha()})

    def admin_login(self, password="admin123"):
        self.get("/admin/deng_lu.aspx")
        return self.post("/admin/deng_lu.aspx", {"xing_wei": "ti_jiao", "yong_hu": "admin", "mi_ma": password,
                                                 "yan_zheng_ma": self.captcha()})

    def post(self, path, data):
        return self.open(path, data)


@pytest.fixture
def browser(site):
    # Logins are kept per client IP and clock hour (PublicClass): no test starts in the last minute of an hour.
    now = time.localtime()
    if now.tm_min == 59:
        time.sleep(61 - now.tm_sec)
    return Browser(site.base)
