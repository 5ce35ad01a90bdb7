"""Starts the site the README's way (./start.sh PORT DIR) from a temporary copy of site/ with a fresh
database, and gives the tests a browser-like client: cookies kept, Referer sent, redirects followed."""
import http.cookiejar, os, re, shutil, signal, socket, struct, subprocess, tempfile, time, urllib.parse, urllib.request, zlib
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


# The captcha's seven segments (x, y, width, height from a digit's corner) and the segments each digit lights.
SEGMENTS = {"a": (1, 0, 6, 2), "b": (7, 1, 2, 6), "c": (7, 8, 2, 6), "d": (1, 14, 6, 2), "e": (0, 8, 2, 6), "f": (0, 1, 2, 6), "g": (1, 7, 6, 2)}
DIGITS = ["abcdef", "bc", "abdeg", "abcdg", "bcfg", "acdfg", "acdefg", "abc", "abcdefg", "abcdfg"]


def png_rows(data):
    """Decodes an 8-bit RGB or RGBA PNG into rows of (r, g, b)."""
    width, height, _, color = struct.unpack(">IIBB", data[16:26])
    size = 4 if color == 6 else 3
    packed, pos = b"", 8
    while pos < len(data):
        length, kind = struct.unpack(">I4s", data[pos:pos + 8])
        packed += data[pos + 8:pos + 8 + length] if kind == b"IDAT" else b""
        pos += 12 + length
    raw, stride, rows, above = zlib.decompress(packed), width * size, [], bytearray(width * size)
    for y in range(height):
        kind, line = raw[y * (stride + 1)], bytearray(raw[y * (stride + 1) + 1:(y + 1) * (stride + 1)])
        for i in range(stride):
            a, b, c = line[i - size] if i >= size else 0, above[i], above[i - size] if i >= size else 0
            p = a + b - c
            paeth = a if abs(p - a) <= min(abs(p - b), abs(p - c)) else b if abs(p - b) <= abs(p - c) else c
            line[i] = (line[i] + [0, a, b, (a + b) // 2, paeth][kind]) & 255
        rows.append([tuple(line[x * size:x * size + 3]) for x in range(width)])
        above = line
    return rows


class Browser:
    def __init__(self, base):
        self.base = base
        self.referer = base + "/"
        self.opener = urllib.request.build_opener(urllib.request.HTTPCookieProcessor(http.cookiejar.CookieJar()))

    def open(self, path, data=None, referer=True):
        url = urllib.parse.quote(urllib.parse.urljoin(self.referer, path), safe=":/?&=%#;,+@")  # as a browser sends it
        body = urllib.parse.urlencode(data).encode() if data is not None else None  # a dict, or pairs for repeated keys
        headers = {"Referer": self.referer} if referer else {}  # a browser set to send no Referer sends none
        req = urllib.request.Request(url, body, dict(headers, **{"User-Agent": "Mozilla/5.0"}))
        try:
            with self.opener.open(req, timeout=120) as r:
                self.referer = r.geturl()
                return r.read().decode("utf-8", "replace")
        except urllib.error.HTTPError as e:  # show the server's error page
            raise AssertionError(re.sub(r"(?s)<style.*?</style>|<[^>]+>|\s+", " ", e.read().decode("utf-8", "replace"))[:1500]) from None

    def get(self, path):
        return self.open(path)

    def captcha(self):
        """Reads the code from the captcha image, as a person would: the dark seven-segment digits."""
        referer = self.referer
        url = urllib.parse.urljoin(self.base, "/yan_zheng_ma.aspx")
        with self.opener.open(urllib.request.Request(url, None, {"Referer": referer})) as r:
            dark = {(x, y) for y, row in enumerate(png_rows(r.read())) for x, (red, green, blue) in enumerate(row) if red + green + blue < 400}
        code = ""
        for n in range(4):
            cell = {(x, y) for x, y in dark if 3 + 14 * n <= x < 14 + 14 * n}
            code += next(str(digit) for digit, lit in enumerate(DIGITS) for dx in range(3) for dy in range(3)
                         if cell == {(3 + 14 * n + dx + sx + i, 2 + dy + sy + j) for s in lit
                                     for sx, sy, w, h in [SEGMENTS[s]] for i in range(w) for j in range(h)})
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

    def post(self, path, data, referer=True):
        return self.open(path, data, referer)


@pytest.fixture
def browser(site):
    # Logins are kept per browser session and clock hour (PublicClass): no test starts in the last minute of an hour.
    now = time.localtime()
    if now.tm_min == 59:
        time.sleep(61 - now.tm_sec)
    return Browser(site.base)
