SHELL = bash
FASTCGI = fastcgi-mono-server4 /applications=/:$(CURDIR)/src /socket=tcp:127.0.0.1:9000
NGINX = nginx -p $(CURDIR)/ -c nginx.conf -e stderr -g 'daemon off;'

all: src/bin/Questions.dll src/App_Data/Questions.db

src/bin/Questions.dll: src/*.cs
	mkdir -p src/bin
	mcs -target:library -out:$@ -r:System.Web -r:System.Data -r:System.Configuration -r:Mono.Data.Sqlite src/*.cs

src/App_Data/Questions.db:
	sqlite3 $@ < src/App_Data/Questions.sql

run: all
	$(FASTCGI) & trap "kill $$!" EXIT; $(NGINX)

test: all
	$(FASTCGI) & $(NGINX) & trap "kill %1 %2" EXIT; \
	for i in {1..30}; do echo > /dev/tcp/127.0.0.1/9000 && break; sleep 1; done 2> /dev/null; \
	dotnet test tests

.PHONY: all run test
