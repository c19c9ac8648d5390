# Shared by scripts/start and scripts/test: builds the site and starts or stops what it needs.
# Everything runs on 127.0.0.1 under $RUN: MariaDB, the SQL Server and chat stand-ins, the FTP and SMTP
# servers, the site (Mono's FastCGI server behind nginx). Ports come from HTTP_PORT, FCGI_PORT, DB_PORT,
# TDS_PORT, CHAT_PORT, FTP_PORT and SMTP_PORT.
ROOT=$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)
export MONO_IOMAP=all

build() {
    local p
    for p in "$ROOT"/stubs/*/*.csproj; do dotnet build "$p" -v q -nologo || return 1; done
    dotnet build "$ROOT/src/IXROLIX.csproj" -v q -nologo || return 1
}

wait_port() { # port [seconds]
    for _ in $(seq 1 "${2:-60}"); do
        (echo > "/dev/tcp/127.0.0.1/$1") 2>/dev/null && return 0
        sleep 1
    done
    echo "nothing answers on port $1" >&2; return 1
}

start_mariadb() {
    local my="$RUN/mariadb"
    mkdir -p "$my/tmp"
    if [ ! -d "$my/data/mysql" ]; then
        mariadb-install-db --no-defaults --user=root --datadir="$my/data" --auth-root-authentication-method=normal --skip-test-db > "$my/install.log" 2>&1 || { cat "$my/install.log"; return 1; }
    fi
    mariadbd --no-defaults --user=root --datadir="$my/data" --socket="$my/sock" --port="$DB_PORT" \
        --bind-address=127.0.0.1 --lower-case-table-names=1 --skip-log-bin --pid-file="$my/pid" --tmpdir="$my/tmp" \
        --log-error="$my/error.log" --character-set-server=utf8mb4 --collation-server=utf8mb4_unicode_ci --sql-mode=NO_BACKSLASH_ESCAPES,NO_ENGINE_SUBSTITUTION &
    wait_port "$DB_PORT" || { cat "$my/error.log"; return 1; }
    mariadb --no-defaults --socket="$my/sock" -uroot -e "CREATE USER IF NOT EXISTS 'ixrolix'@'127.0.0.1' IDENTIFIED BY 'ixrolix'; GRANT ALL ON *.* TO 'ixrolix'@'127.0.0.1';"
    local f name
    for f in "$ROOT"/db/*.sql; do
        [ -e "$f" ] || continue
        name=$(basename "$f" .sql)
        mariadb --no-defaults --socket="$my/sock" -uroot -e "DROP DATABASE IF EXISTS \`$name\`; CREATE DATABASE \`$name\`;" &&
        mariadb --no-defaults --socket="$my/sock" -uroot --default-character-set=utf8mb4 "$name" < "$f" || { echo "loading $f failed" >&2; return 1; }
    done
}

start_sqlserver() {
    dotnet "$ROOT/stubs/SqlServer/bin/SqlServer.dll" --port "$TDS_PORT" \
        --mariadb "Server=127.0.0.1;Port=$DB_PORT;User ID=ixrolix;Password=ixrolix;" > "$RUN/sqlserver.log" 2>&1 &
    echo $! > "$RUN/sqlserver.pid"
    wait_port "$TDS_PORT"
}

start_chat() {
    python3 "$ROOT/stubs/Chat/chat.py" "$CHAT_PORT" > "$RUN/chat.log" 2>&1 &
    echo $! > "$RUN/chat.pid"
    wait_port "$CHAT_PORT"
}

# The file server: Debian's pyftpdlib with the account in Web.config, its folder $RUN/ftp holding the
# sub-folders that the code stores files in and the files of ftp/ (the templates that it fills in).
start_ftp() {
    local cfg="$ROOT/src/Web.config" user pass
    user=$(sed -n 's/.*key="FTPUsername" value="\([^"]*\)".*/\1/p' "$cfg")
    pass=$(sed -n 's/.*key="FTPPassword" value="\([^"]*\)".*/\1/p' "$cfg")
    mkdir -p "$RUN"/ftp/{ThanhToan,ChiHo,DGR,Distribution/DeliveryOrders,DeliveryOrders,OPS,OPS/BAOCAO,LogisticsUpload,TrienKhaiVanBan,DOC,OTHER,Other,ChamCong/BaoCao,EI,ERP,SuatAn/BaoCao,CongVanHQ,HoaDonNhap,HoaDon,CanDim}
    cp -r "$ROOT/ftp/." "$RUN/ftp/"
    # SIZE is answered in ASCII mode too, as the program's FTP server does (pyftpdlib refuses it).
    /usr/bin/python3 -c 'import runpy, pyftpdlib.handlers as h
size = h.FTPHandler.ftp_SIZE
def ftp_SIZE(self, path):
    self._current_type, t = "i", self._current_type
    try: return size(self, path)
    finally: self._current_type = t
h.FTPHandler.ftp_SIZE = ftp_SIZE
runpy.run_module("pyftpdlib", run_name="__main__")' -i 127.0.0.1 -p "$FTP_PORT" -w -d "$RUN/ftp" -u "$user" -P "$pass" > "$RUN/ftp.log" 2>&1 &
    echo $! > "$RUN/ftp.pid"
    wait_port "$FTP_PORT"
}

# The mail server: Debian's aiosmtpd, keeping each message it receives in the maildir $RUN/mail.
start_smtp() {
    /usr/bin/python3 -m aiosmtpd -n -l "127.0.0.1:$SMTP_PORT" -c aiosmtpd.handlers.Mailbox "$RUN/mail" > "$RUN/smtp.log" 2>&1 &
    echo $! > "$RUN/smtp.pid"
    wait_port "$SMTP_PORT"
}

start_site() {
    local site="$RUN/site"
    rm -rf "$site"; mkdir -p "$site" "$RUN/nginx"
    (cd "$ROOT/src" && find . \( -path ./obj -o -name '*.cs' -o -name '*.csproj' \) -prune -o -type f -print | cpio -pdm --quiet "$site")
    sed -i "s/127\.0\.0\.1,14330/127.0.0.1,$TDS_PORT/g; s|127\.0\.0\.1:8025/|127.0.0.1:$CHAT_PORT/|; s|127\.0\.0\.1:8080/checkip|127.0.0.1:$HTTP_PORT/checkip|; s|ftp://127\.0\.0\.1:2121/|ftp://127.0.0.1:$FTP_PORT/|; s|\"SMTPPort\" value=\"2525\"|\"SMTPPort\" value=\"$SMTP_PORT\"|" "$site/Web.config"
    fastcgi-mono-server4 --applications=/:"$site" --socket=tcp:127.0.0.1:"$FCGI_PORT" > "$RUN/site.log" 2>&1 &
    echo $! > "$RUN/site.pid"
    sed -e "s|@RUN@|$RUN|g; s|@SITE@|$site|g; s|@HTTP_PORT@|$HTTP_PORT|g; s|@FCGI_PORT@|$FCGI_PORT|g" \
        "$ROOT/scripts/nginx.conf" > "$RUN/nginx/nginx.conf"
    nginx -p "$RUN/nginx" -c "$RUN/nginx/nginx.conf" || return 1
    wait_port "$FCGI_PORT" && wait_port "$HTTP_PORT"
}

start_all() {
    mkdir -p "$RUN"
    start_mariadb && start_sqlserver && start_chat && start_ftp && start_smtp && start_site
}

stop_all() {
    [ -f "$RUN/nginx/nginx.pid" ] && nginx -p "$RUN/nginx" -c "$RUN/nginx/nginx.conf" -s stop 2>/dev/null
    local p
    for p in site sqlserver chat ftp smtp; do
        [ -f "$RUN/$p.pid" ] && kill "$(cat "$RUN/$p.pid")" 2>/dev/null
    done
    [ -f "$RUN/mariadb/pid" ] && kill "$(cat "$RUN/mariadb/pid")" 2>/dev/null
    sleep 1
}
