#!/bin/bash
# Starts (or stops) the site on http://127.0.0.1:$PORT/ (8080 unless set): nginx in front of
# fastcgi-mono-server4, which serves the site and the licence stand-in (/licence), and python3's
# smtpd as the SMTP stand-in on port PORT+2. SITE is the installed site (site/ unless set).
#   bash site.sh start | stop
set -e
cd "$(dirname "$0")"
SITE=$(realpath "${SITE:-site}")
PORT=${PORT:-8080}
RUN=$SITE.run
export MONO_IOMAP=all MONO_EVENTLOG_TYPE=local:$SITE/eventlog

# Whether process $1 still runs: a zombie whose threads have all ended has let go of its port.
running() {
    ps -o stat= -p "$1" | grep -q "^[^Z]\|l"
}

stop() {
    for p in nginx fastcgi smtp; do
        if [ -f "$RUN/$p.pid" ]; then
            pid=$(cat "$RUN/$p.pid")
            kill "$pid" 2>/dev/null || true
            # Ended before stop returns: the next start's fastcgi server needs this one's port.
            while running "$pid"; do sleep 0.2; done
        fi
        rm -f "$RUN/$p.pid"
    done
}

case "$1" in
start)
    [ -f "$SITE/bin/eStatsSite.dll" ] || dotnet build eStats.slnx
    stop
    mkdir -p "$RUN"
    # Not installed yet: the setup's installer writes the database path, mail and admin settings.
    if grep -q 'key="dbPath" value="data\\data.mdb"' "$SITE/web.config"; then
        (cd "$SITE/bin" && mono InstallExample.exe "$SITE" 127.0.0.1 "" "" admin estats@localhost)
    fi
    # The licence web service and the SMTP stand-in are on this machine.
    sed -i -e "s#key=\"www.estats.com.au.Check\" value=\"[^\"]*\"#key=\"www.estats.com.au.Check\" value=\"http://127.0.0.1:$PORT/licence/Check.asmx\"#" \
        -e "s#<network port=\"[0-9]*\"#<network port=\"$((PORT + 2))\"#" "$SITE/web.config"
    cat > "$RUN/nginx.conf" <<CONF
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events { worker_connections 64; }
http {
    access_log $RUN/nginx-access.log;
    client_body_temp_path $RUN;
    fastcgi_temp_path $RUN;
    server {
        listen 127.0.0.1:$PORT;
        root $SITE;
        index default.aspx;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_index default.aspx;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass 127.0.0.1:$((PORT + 1));
        }
    }
}
CONF
    setsid fastcgi-mono-server4 "/applications=/:$SITE,/licence:$(realpath stubs/licence)" \
        "/socket=tcp:127.0.0.1:$((PORT + 1))" </dev/null >"$RUN/fastcgi.log" 2>&1 &
    echo $! >"$RUN/fastcgi.pid"
    setsid python3 -m smtpd -n -c DebuggingServer "127.0.0.1:$((PORT + 2))" </dev/null >"$RUN/smtp.log" 2>&1 &
    echo $! >"$RUN/smtp.pid"
    nginx -c "$RUN/nginx.conf"
    for i in $(seq 120); do
        # A fastcgi server that has ended (its port taken, say) will not serve the site.
        running "$(cat "$RUN/fastcgi.pid")" || break
        case $(curl -s -o /dev/null -w '%{http_code}' "http://127.0.0.1:$PORT/login.aspx") in
            000|502|504) ;;
            *) echo "eStats Xtreme: http://127.0.0.1:$PORT/login.aspx"; exit 0 ;;
        esac
        sleep 1
    done
    echo "eStats Xtreme did not start: see $RUN/fastcgi.log" >&2
    stop
    exit 1
    ;;
stop)
    stop
    ;;
*)
    echo "usage: bash site.sh start | stop" >&2
    exit 2
    ;;
esac
