# Stand-in for a managed protection server: answers the console's and service's POST /dcm/do.dcm
# (multipart form, part "action" then parameters) from state of its own that its commands change.
# --events FILE: JSON {"attackEvents": [...], "audits": [...], "dsp": "<dsp .../>"} loaded at start
# (attack events with plain dest_url/http_headers/text, sent Base64). --state-dir DIR keeps
# state.json: the profile (mode in its "mode" attribute), the last rules update and the audits its
# commands recorded, so a restart keeps them and callers can read them back. It can't check a
# licence key: SetLicense is refused (nothing stored) and GetStatus reports the server unregistered.
# --host: the loopback address it listens on (the console keeps one server per host name).
import argparse, base64, json, os, platform, re, threading, time
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from xml.sax.saxutils import escape, quoteattr
import xml.etree.ElementTree as ET

MODES = {"Protection": "dsp_set_to_protection", "Monitoring": "dsp_set_to_monitor", "Disabled": "dsp_set_to_disable"}
EVENT_FIELDS = ["date", "gmt_diff", "match_start", "match_end", "client_port", "category", "subcategory", "client_ip",
                "host_name", "site_profile", "error_string", "reference_id", "matched_pattern", "policy",
                "request_method", "severity", "dest_url", "http_headers", "text"]
BASE64_FIELDS = ("dest_url", "http_headers", "text")


class Server:
    def __init__(self, args):
        self.args, self.lock = args, threading.Lock()
        data = {}
        if args.events:
            with open(args.events, encoding="utf-8") as f:
                data = json.load(f)
        self.attacks = sorted(data.get("attackEvents", []), key=lambda e: int(e["date"]))
        self.file_audits = data.get("audits", [])
        self.state = {"dsp": data.get("dsp", '<dsp name="Default" mode="Protection" />'), "update": {}, "audits": []}
        self.path = os.path.join(args.state_dir, "state.json") if args.state_dir else None
        if self.path and os.path.exists(self.path):
            with open(self.path, encoding="utf-8") as f:
                self.state.update(json.load(f))

    def save(self):
        if self.path:
            with open(self.path, "w", encoding="utf-8") as f:
                json.dump(self.state, f, indent=1)

    def audit(self, user, eventid, text):
        self.state["audits"].append({"eventid": eventid, "datetime": int(time.time()), "user": user, "eventstring": text})

    def status(self):
        dsp = ET.fromstring(self.state["dsp"])
        up = self.state["update"]
        rel = (platform.release().split(".") + ["0", "0"])[:2]
        x = ['<status>', '<dotDefender_status val="running" />', '<dotdefender_version val="4.0" />',
             '<IIS_version val="" />', '<dD_License val="Unregistered" />',
             '<SecurityPorofile_name val=%s />' % quoteattr(dsp.get("name", "")),
             '<SecurityProfile_Mode val=%s />' % quoteattr(dsp.get("mode", "NA"))]
        x.append('<OS platform=%s osmajor="%s" osminor="%s" spmajor="" spminor="" />' % (quoteattr(platform.system()), rel[0], rel[1]))
        if up:
            x.append('<update available="No" installStatus="Succeeded" nextUpdateCheckDate="0" installDate="%d">'
                     '<details><title>Rules update</title><description>%s</description></details>'
                     '<installationFailureDescription /><lastUpdateCheck result="Succeeded" date="%d"><failureDescription />'
                     '</lastUpdateCheck></update>' % (up["date"], escape(up["downloadurl"]), up["date"]))
        return "".join(x) + "</status>"

    def audits(self, p):
        events = sorted(self.file_audits + self.state["audits"], key=lambda e: int(e["datetime"]))
        if p.get("mode") == "status":
            return '<audit><status count="%d" last="%s" /></audit>' % (len(events), events[-1]["datetime"] if events else "")
        start, end = int(p.get("start", "-1")), int(p.get("end", str(2 ** 62)))
        events = [e for e in events if start < int(e["datetime"]) <= end][:int(p.get("max", str(2 ** 31)))]
        return "<audit><events>%s</events></audit>" % "".join(
            "<event %s />" % " ".join("%s=%s" % (k, quoteattr(str(e[k]))) for k in ("eventid", "datetime", "user", "eventstring")) for e in events)

    def attack_events(self, p):
        start, ref, size = int(p.get("start", "0")), p.get("referenceID", ""), int(p.get("maxResponseSize", "1024"))
        after = [i for i, e in enumerate(self.attacks) if int(e["date"]) == start and e.get("reference_id") == ref]
        first = after[-1] + 1 if after else next((i for i, e in enumerate(self.attacks) if int(e["date"]) >= start), len(self.attacks))
        out, used = [], 0
        for e in self.attacks[first:]:
            x = "<attackEvent>%s</attackEvent>" % "".join("<%s>%s</%s>" % (k, escape(base64.b64encode(str(e[k]).encode()).decode()
                if k in BASE64_FIELDS else str(e[k])), k) for k in EVENT_FIELDS if k in e)
            if out and used + len(x) > size:
                break
            out.append(x)
            used += len(x)
        return "<attackEvents>%s</attackEvents>" % "".join(out)

    def handle(self, action, p, files, user):
        if action == "GetStatus":
            return 200, self.status()
        if action == "GetAudits":
            return 200, self.audits(p)
        if action == "GetAttackEvents":
            return 200, self.attack_events(p)
        if action == "GetDsp":
            return 200, self.state["dsp"]
        if action == "PutDsp":
            if "DSP" not in files or ET.fromstring(files["DSP"]).tag != "dsp":
                return 400, "<error>no dsp</error>"
            self.state["dsp"] = files["DSP"].decode("utf-8")
            self.audit(user, "configuration_changed", "Security profile replaced")
        elif action == "SetOperationMode":
            mode = p.get("mode")
            if mode not in MODES:
                return 400, "<error>unknown mode</error>"
            dsp = ET.fromstring(self.state["dsp"])
            dsp.set("mode", mode)
            self.state["dsp"] = ET.tostring(dsp, encoding="unicode")
            self.audit(user, MODES[mode], "Security profile mode set to " + mode)
        elif action == "SetLicense":
            return 403, "<error>licence refused</error>"
        elif action == "UpdateRules":
            self.state["update"] = {"downloadurl": p.get("downloadurl", ""), "date": int(time.time())}
            self.save()
            return 200, "<UpdateRules><DownloadURL>%s</DownloadURL></UpdateRules>" % escape(self.state["update"]["downloadurl"])
        else:
            return 501, "<error>unknown action</error>"
        self.save()
        return 200, "<%s>OK</%s>" % (action, action)


def parse_multipart(content_type, body):
    m = re.search(r'boundary="?([^";\r\n]+)', content_type or "")
    params, files = {}, {}
    for part in body.split(b"--" + m.group(1).encode())[1:] if m else []:
        head, _, value = part.partition(b"\r\n\r\n")
        name = re.search(rb'name="([^"]*)"', head)
        if name:
            value = value[:-2] if value.endswith(b"\r\n") else value
            if b'filename="' in head:
                files[name.group(1).decode()] = value
            else:
                params[name.group(1).decode()] = value.decode("utf-8", "replace")
    return params, files


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        srv, user = self.server.dcm, ""
        if srv.args.user is not None:
            auth = self.headers.get("Authorization", "")
            given = base64.b64decode(auth[6:]).decode("utf-8", "replace") if auth.startswith("Basic ") else None
            if given != "%s:%s" % (srv.args.user, srv.args.password or ""):
                return self.reply(401, "<error>unauthorized</error>", {"WWW-Authenticate": 'Basic realm="dcm"'})
            user = srv.args.user
        if self.path.rstrip("/") != "/dcm/do.dcm":
            return self.reply(404, "<error>not found</error>")
        params, files = parse_multipart(self.headers.get("Content-Type"), body)
        with srv.lock:
            code, text = srv.handle(params.get("action"), params, files, user)
        self.reply(code, text)

    def reply(self, code, text, headers={}):
        data = ('<?xml version="1.0" encoding="utf-8"?>\n' + text if not text.startswith("<?xml") else text).encode("utf-8")
        self.send_response(code)
        for k, v in list(headers.items()) + [("Content-Type", "text/xml; charset=utf-8"), ("Content-Length", str(len(data)))]:
            self.send_header(k, v)
        self.end_headers()
        self.wfile.write(data)


if __name__ == "__main__":
    a = argparse.ArgumentParser(description="Protection-server stand-in")
    a.add_argument("--port", type=int, required=True)
    a.add_argument("--user")
    a.add_argument("--password")
    a.add_argument("--events")
    a.add_argument("--state-dir")
    a.add_argument("--host", default="127.0.0.1")
    args = a.parse_args()
    httpd = ThreadingHTTPServer((args.host, args.port), Handler)
    httpd.dcm = Server(args)
    print("listening on %s:%d" % httpd.server_address, flush=True)
    httpd.serve_forever()
