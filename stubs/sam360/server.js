// Stand-in for the SAM360 / SAMLive platforms that measure a client's devices (SAM360Provider calls it at the
// appSetting SAM360Url). Organisations and users are kept in the JSON file SAM360_DATA (default ./data.json), rewritten
// after each change; a sign-in address serves a plain page naming the platform, the organisation and the user.
// Start: SAM360_PORT=3100 SAM360_DATA=data.json node server.js
const http = require('http');
const crypto = require('crypto');
const fs = require('fs');
const PORT = +(process.env.SAM360_PORT || 3100);
const DATA = process.env.SAM360_DATA || __dirname + '/data.json';
const { organisations, users } = fs.existsSync(DATA) ? JSON.parse(fs.readFileSync(DATA, 'utf8')) : { organisations: [], users: [] };
const signins = {};
function save() {
  fs.writeFileSync(DATA + '.tmp', JSON.stringify({ organisations, users }));
  fs.renameSync(DATA + '.tmp', DATA);
}

function signin(platform, organisation, user) {
  const token = crypto.randomBytes(12).toString('hex');
  signins[token] = { platform, organisation, user };
  return { url: `http://127.0.0.1:${PORT}/signin/${token}` };
}

function route(method, path, body) {
  let m;
  if (method === 'POST' && path === '/api/organisations') {
    const o = { id: organisations.length + 1, name: body.name, active: true };
    organisations.push(o);
    return o;
  }
  if (method === 'POST' && (m = path.match(/^\/api\/organisations\/(\d+)\/(activate|deactivate)$/)) && organisations[m[1] - 1]) {
    organisations[m[1] - 1].active = m[2] === 'activate';
    return organisations[m[1] - 1];
  }
  if (method === 'POST' && path === '/api/users' && organisations[body.organisationId - 1]) {
    const u = { id: users.length + 1, organisationId: body.organisationId, email: body.email, active: true };
    users.push(u);
    return u;
  }
  if (method === 'POST' && (m = path.match(/^\/api\/users\/(\d+)\/deactivate$/)) && users[m[1] - 1]) {
    users[m[1] - 1].active = false;
    return users[m[1] - 1];
  }
  if (method === 'POST' && (m = path.match(/^\/api\/users\/(\d+)\/signin$/)) && users[m[1] - 1]) {
    const u = users[m[1] - 1], o = organisations[u.organisationId - 1];
    return u.active && o.active ? signin('SAM360', o.name, u.email) : null;
  }
  if (method === 'POST' && path === '/api/samlive/signin') return signin('SAMLive', body.company, body.email);
  return null;
}

const esc = s => String(s || '').replace(/[&<>"]/g, c => `&#${c.charCodeAt(0)};`);

http.createServer((req, res) => {
  let data = '';
  req.on('data', c => (data += c));
  req.on('end', () => {
    const path = req.url.split('?')[0];
    const page = req.method === 'GET' && signins[(path.match(/^\/signin\/(\w+)$/) || [])[1]];
    if (page) {
      res.writeHead(200, { 'Content-Type': 'text/html; charset=utf-8' });
      return res.end(`<!DOCTYPE html><title>${page.platform}</title><h1>${page.platform}</h1><p>Organisation: ${esc(page.organisation)}</p><p>User: ${esc(page.user)}</p>`);
    }
    let body = {};
    try { body = data ? JSON.parse(data) : {}; } catch (e) { /* an empty body */ }
    const answer = route(req.method, path, body);
    if (answer && req.method === 'POST') save();
    res.writeHead(answer ? 200 : 404, { 'Content-Type': 'application/json' });
    res.end(JSON.stringify(answer || { error: 'not found' }));
  });
}).listen(PORT, '127.0.0.1', () => console.log(`[sam360-stub] listening on 127.0.0.1:${PORT}`));
